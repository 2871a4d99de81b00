/*
 * Turns an app bar's vertical offset into one of three states. It calls the overridable
 * OnStateChanged only when the state differs from the last one recorded, so repeated offsets
 * within one state raise nothing.
 */
using Google.Android.Material.AppBar;
using System;

namespace Selrerix.Mobile.Droid.Infrastructure
{
    public class AppBarStateChangeListener : Java.Lang.Object, AppBarLayout.IOnOffsetChangedListener
    {
        public enum State
        {
            Expanded,
            Collapsed,
            Idle,
        }

        private State _currentState = State.Idle;

        public void OnOffsetChanged(AppBarLayout appBarLayout, int verticalOffset)
        {
            // Offsets are compared by magnitude against TotalScrollRange. With a range of 300,
            // offsets of 0, -150 and -300 give Expanded, Idle and Collapsed.
            if (verticalOffset == 0)
            {
                if (_currentState != State.Expanded)
                    OnStateChanged(State.Expanded);
                _currentState = State.Expanded;
            }
            else if (Math.Abs(verticalOffset) >= appBarLayout.TotalScrollRange)
            {
                if (_currentState != State.Collapsed)
                    OnStateChanged(State.Collapsed);
                _currentState = State.Collapsed;
            }
            else
            {
                if (_currentState != State.Idle)
                    OnStateChanged(State.Idle);
                _currentState = State.Idle;
            }
        }

        public virtual void OnStateChanged(State state)
        {
        }
    }
}
