/*
 * Detects flings on a view and maps them to four overridable swipe callbacks. The axis with the
 * larger travel picks horizontal or vertical, and the sign of the travel picks the direction.
 */
using System;
using Android.Content;
using Android.Views;

namespace Selrerix.Mobile.Droid.Infrastructure
{
    public class OnSwipeTouchListener : Java.Lang.Object, View.IOnTouchListener
    {
        private readonly GestureDetector _gestureDetector;

        public OnSwipeTouchListener(Context context)
        {
            // The overridable methods are passed as delegates, so subclass overrides are the ones
            // invoked.
            var gestureListener = new GestureListener(OnSwipeRight, OnSwipeLeft, OnSwipeTop, OnSwipeBottom);
            _gestureDetector = new GestureDetector(context, gestureListener);
        }

        public bool OnTouch(View v, MotionEvent e) => _gestureDetector.OnTouchEvent(e);

        public virtual void OnSwipeRight()
        {
        }

        public virtual void OnSwipeLeft()
        {
        }

        public virtual void OnSwipeTop()
        {
        }

        public virtual void OnSwipeBottom()
        {
        }

        private class GestureListener : GestureDetector.SimpleOnGestureListener
        {
            private Action _onSwipeRight;
            private Action _onSwipeLeft;
            private Action _onSwipeTop;
            private Action _onSwipeBottom;

            /// <summary>
            /// Along the chosen axis, the travel in pixels and the velocity in pixels per second
            /// must both exceed 100.
            /// </summary>
            private const int SwipeThreshold = 100;
            private const int SwipeVelocityThreshold = 100;

            public GestureListener(Action onSwipeRight, Action onSwipeLeft, Action onSwipeTop, Action onSwipeBottom)
            {
                _onSwipeRight = onSwipeRight;
                _onSwipeLeft = onSwipeLeft;
                _onSwipeTop = onSwipeTop;
                _onSwipeBottom = onSwipeBottom;
            }

            /// <summary>
            /// Claiming every down event keeps the detector receiving the moves and the lift that
            /// make up a fling.
            /// </summary>
            public override bool OnDown(MotionEvent e) => true;

            public override bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
            {
                bool result = false;
                try
                {
                    // e1 can be null on some platform versions, so such a fling is ignored.
                    if (e1 == null)
                        return false;
                    float diffY = e2.GetY() - e1.GetY();
                    float diffX = e2.GetX() - e1.GetX();
                    // Ties go to the vertical branch: a diagonal fling with equal x and y travel
                    // is tested as a vertical swipe.
                    if (Math.Abs(diffX) > Math.Abs(diffY))
                    {
                        // For example, diffX = -150 and velocityX = -800 both exceed 100 in
                        // magnitude, and because diffX is negative, a left swipe fires.
                        if (Math.Abs(diffX) > SwipeThreshold && Math.Abs(velocityX) > SwipeVelocityThreshold)
                        {
                            if (diffX > 0)
                                _onSwipeRight.Invoke();
                            else
                                _onSwipeLeft.Invoke();

                            result = true;
                        }
                    }
                    else if (Math.Abs(diffY) > SwipeThreshold && Math.Abs(velocityY) > SwipeVelocityThreshold)
                    {
                        // Screen y grows downward, so a positive diffY is a swipe toward the
                        // bottom.
                        if (diffY > 0)
                            _onSwipeBottom.Invoke();
                        else
                            _onSwipeTop.Invoke();

                        result = true;
                    }
                }
                catch (Java.Lang.Exception exception)
                {
                    // Only Java exceptions are caught. Each is printed, and the fling is reported
                    // as unhandled because result is still false at that point.
                    exception.PrintStackTrace();
                }

                return result;
            }
        }
    }
}
