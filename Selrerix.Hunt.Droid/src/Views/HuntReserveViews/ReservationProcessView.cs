/*
 * Draws three circular frames side by side, each owning one icon that slides in from an edge,
 * rests, and slides out on a repeating loop while Animating is true. On the first run the circles
 * start 750 ms apart, so the icons appear in turn from left to right. After that, each circle
 * restarts itself 750 ms after its own cycle ends. Clipping on each circle hides the icon whenever
 * it sits past the round edge. Setting Animating to false cancels every loop and hides the icons
 * back at their start offsets.
 */
using System;
using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using Selrerix.Mobile.Droid.Infrastructure;

namespace Selrerix.Hunt.Droid.Views.HuntReserveViews
{
    public class ReservationProcessView : LinearLayout
    {
        private CircleView _leftCircle;
        private CircleView _middleCircle;
        private CircleView _rightCircle;

        private bool _animating;

        public bool Animating 
        {
            get { return _animating; }
            set 
            { 
                // Every assignment, even of the same value, starts or stops all three circles.
                _animating = value;
                UpdateAnimatingState();
            }
        }

        public ReservationProcessView(Context context) : base(context)
        {
            Initialize();
        }

        public ReservationProcessView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        protected ReservationProcessView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Initialize();
        }

        private void Initialize()
        {
            Orientation = Orientation.Horizontal;
            SetBackgroundColor(Color.Transparent);
            SetHorizontalGravity(GravityFlags.Center);
            ClipToOutline = true;

            // Each circle is a fixed 75 dp FrameLayout; its index picks its icon, margin, slide
            // path and first-run stagger.
            _leftCircle = new CircleView(Context, 0);
            _middleCircle = new CircleView(Context, 1);
            _rightCircle = new CircleView(Context, 2);

            AddView(_leftCircle);
            AddView(_middleCircle);
            AddView(_rightCircle);
        }

        private void UpdateAnimatingState()
        {
            if (_animating)
            {
                _leftCircle.StartAnimation(true);
                _middleCircle.StartAnimation(true);
                _rightCircle.StartAnimation(true);
            }
            else
            {
                _leftCircle.StopAnimation();
                _middleCircle.StopAnimation();
                _rightCircle.StopAnimation();
            }
        }

        private class CircleView : FrameLayout
        {
            public ImageView Image { get; private set; }

            private AnimatorSet _animatorSet;

            /// <summary>
            /// Circle side in pixels; also the offset that places an icon just past the right or
            /// bottom edge.
            /// </summary>
            private readonly int _circleSize = ViewHelper.DpToPx(75);
            private int _imageWidth;
            private int _imageHeight;

            private readonly int _index;

            private const long _animDuration = 1000;
            /// <summary>
            /// On the first start a circle waits index times 750 ms (0, 750 and 1500 ms); each
            /// later loop waits a flat 750 ms.
            /// </summary>
            private const float _animDelay = 750;

            public CircleView(Context context, int index) : base(context)
            {
                _index = index;
                Initialize();
            }

            public void StartAnimation(bool firstTime)
            {
                Image.TranslationX = GetImageStartPosition().Item1;
                Image.TranslationY = GetImageStartPosition().Item2;
                Image.Visibility = ViewStates.Visible;

                // A fresh set is built for every cycle, after the start offsets above have been
                // reapplied.
                _animatorSet = new AnimatorSet();
                _animatorSet.AnimationEnd += AnimationSetEnd;
                _animatorSet.StartDelay = firstTime 
                    ? (long) _animDelay * _index 
                    : (long) _animDelay;
                _animatorSet.PlayTogether(GetAnimators());
                _animatorSet.Start();
            }

            public void StopAnimation()
            {
                if (_animatorSet != null)
                {
                    // The handler is detached before Cancel so that the end callback raised by a
                    // cancel cannot start another cycle.
                    _animatorSet.AnimationEnd -= AnimationSetEnd;
                    _animatorSet.Cancel();
                    _animatorSet = null;
                }

                Image.TranslationX = GetImageStartPosition().Item1;
                Image.TranslationY = GetImageStartPosition().Item2;
                Image.Visibility = ViewStates.Invisible;
            }

            private void AnimationSetEnd(object sender, EventArgs e)
            {
                // A null set means StopAnimation already ran, so the loop does not restart.
                if (_animatorSet != null)
                {
                    _animatorSet.AnimationEnd -= AnimationSetEnd;
                    StartAnimation(false);
                }
            }

            private void Initialize()
            {
                Background = ContextCompat.GetDrawable(Context, Resource.Drawable.round_shape);
                SetClipChildren(true);
                ClipToOutline = true;

                var layoutParams = new LinearLayout.LayoutParams(_circleSize, _circleSize);
                // Only the second and third circles get a 10 dp left margin, spacing the row
                // evenly.
                layoutParams.LeftMargin = _index == 1 || _index == 2
                    ? ViewHelper.DpToPx(10)
                    : 0;
                LayoutParameters = layoutParams;

                Image = new ImageView(Context);
                Image.SetImageResource(GetIconResource());
                Image.LayoutParameters = new FrameLayout.LayoutParams(
                    LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
                Image.Visibility = ViewStates.Invisible;
                AddView(Image);

                // Intrinsic sizes are read once here; they set both the start offsets and the
                // slide targets.
                _imageWidth = Image.Drawable.IntrinsicWidth;
                _imageHeight = Image.Drawable.IntrinsicHeight;
            }

            private int GetIconResource()
            {
                return _index switch
                {
                    0 => Resource.Drawable.reservation_process_bill,
                    1 => Resource.Drawable.reservation_process_park,
                    2 => Resource.Drawable.reservation_process_hunt,
                    _ => -1
                };
            }

            private Tuple<int, int> GetImageStartPosition()
            {
                // Start offsets put each icon outside the circle: index 0 just off the left edge
                // and 20 dp down, index 1 horizontally centered at a Y equal to the circle size
                // (just below the bottom), and index 2 at an X equal to the circle size (just past
                // the right edge) with its bottom on the circle's bottom.
                return _index switch
                {
                    0 => new Tuple<int, int>(
                        -_imageWidth, 
                        ViewHelper.DpToPx(20)),
                    1 => new Tuple<int, int>(
                        (_circleSize - _imageWidth) / 2,
                        _circleSize - _imageHeight + _imageHeight),
                    2 => new Tuple<int, int>(
                        _circleSize - _imageWidth + _imageWidth,
                        _circleSize - _imageHeight),
                    _ => new Tuple<int, int>(0, 0)
                };
            }

            private Animator[] GetAnimators()
            {
                if (_index == 0)
                {
                    // The first animator runs from 0 to 1000 ms and the second starts at 1000 / 4
                    // * 7 = 1750 ms, so each icon rests 750 ms before leaving and a cycle lasts
                    // 2750 ms. Index 0 slides right until only 10 dp stays hidden past the left
                    // edge, then exits past the right edge.
                    var diff = 10;
                    var first = ObjectAnimator.OfFloat(Image, "translationX", -ViewHelper.DpToPx(diff))
                        .SetDuration(_animDuration);

                    var second = ObjectAnimator.OfFloat(Image, "translationX", _circleSize - _imageWidth + _imageWidth)
                        .SetDuration(_animDuration);
                    second.StartDelay = (long)((_animDuration / 4) * 7);

                    return new[] { first, second };
                }
                else if (_index == 1)
                {
                    // Index 1 rises to 15 dp below the top, then drops back below the bottom.
                    var diff = 15;
                    var first = ObjectAnimator.OfFloat(Image, "translationY", ViewHelper.DpToPx(diff))
                        .SetDuration(_animDuration);

                    var second = ObjectAnimator.OfFloat(Image, "translationY", _circleSize - _imageHeight + _imageHeight)
                        .SetDuration(_animDuration);
                    second.StartDelay = (long)((_animDuration / 4) * 7);

                    return new[] { first, second };
                }
                else if (_index == 2)
                {
                    // Index 2 slides left to 15 dp from the left edge, then exits past the left
                    // edge.
                    var diff = 15;
                    var first = ObjectAnimator.OfFloat(Image, "translationX", ViewHelper.DpToPx(diff))
                        .SetDuration(_animDuration);

                    var second = ObjectAnimator.OfFloat(Image, "translationX", -_imageWidth)
                        .SetDuration(_animDuration);
                    second.StartDelay = (long)((_animDuration / 4) * 7);

                    return new[] { first, second };
                }

                return null;
            }
        }
    }
}
