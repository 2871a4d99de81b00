/*
 * Routes a view's touches through a gesture detector and calls the overridable OnSingleTap once
 * the detector confirms a single tap that is not part of a double tap.
 */
using System;
using Android.Content;
using Android.Views;
using AndroidX.Core.View;

namespace Selrerix.Mobile.Droid.Infrastructure
{
    public class OnClickTouchListener : Java.Lang.Object, View.IOnTouchListener
    {
        private readonly GestureDetectorCompat _detector;

        public OnClickTouchListener(Context context)
        {
            // OnSingleTap is passed as a delegate of a virtual method, so a subclass's override is
            // the one that runs.
            _detector = new GestureDetectorCompat(context, new MyGestureListener(OnSingleTap));
        }

        public virtual void OnSingleTap()
        {
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            return _detector.OnTouchEvent(e);
        }

        private class MyGestureListener : GestureDetector.SimpleOnGestureListener
        {
            private readonly Action _onSingleTap;

            public MyGestureListener(Action onSingleTap)
            {
                _onSingleTap = onSingleTap;
            }

            /// <summary>
            /// Claiming the down event keeps the rest of the gesture coming; without it, no tap
            /// would be confirmed.
            /// </summary>
            public override bool OnDown(MotionEvent e)
            {
                return true;
            }

            public override bool OnSingleTapConfirmed(MotionEvent e)
            {
                _onSingleTap?.Invoke();
                return false;
            }
        }
    }
}
