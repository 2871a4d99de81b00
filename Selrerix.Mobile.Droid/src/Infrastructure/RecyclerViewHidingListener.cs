/*
 * Watches a RecyclerView's vertical scrolling and raises OnHide when scrolling toward the end and
 * OnShow when scrolling back. It can also show the controls again after the list settles. The
 * _controlsVisible flag makes each event fire only when the visibility actually changes.
 */
using System;
using AndroidX.RecyclerView.Widget;
using Selrerix.Mobile.Infrastructure;

namespace Selrerix.Mobile.Droid.Infrastructure
{
    public class RecyclerViewHidingListener : RecyclerView.OnScrollListener
    {
        private Timer _autoShowTimer;

        private readonly bool _enableAutoShow;
        private const float ScrollThreshold = 20f;
        private const int AutoShowTimeout = 1700;
        private bool _controlsVisible = true;

        public RecyclerViewHidingListener(bool enableAutoShow)
        {
            _enableAutoShow = enableAutoShow;
        }

        public event Action OnHide;
        public event Action OnShow;

        public override void OnScrollStateChanged(RecyclerView recyclerView, int newState)
        {
            base.OnScrollStateChanged(recyclerView, newState);
            // With auto-show enabled, an idle list schedules SetVisible after AutoShowTimeout. Any
            // later scroll delta disposes that timer before it can run.
            if (newState == RecyclerView.ScrollStateIdle && _enableAutoShow)
                _autoShowTimer = Timer.SheduleAction(SetVisible, AutoShowTimeout);
        }

        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            base.OnScrolled(recyclerView, dx, dy);
            _autoShowTimer?.Dispose();

            // Deltas under 20 pixels in either direction change nothing, so small jitter does not
            // toggle the controls.
            if (Math.Abs(dy) < ScrollThreshold)
                return;

            if (dy > 0)
                SetInvisible();
            else
                SetVisible();
        }

        private void SetVisible()
        {
            if (_controlsVisible)
                return;

            _controlsVisible = true;
            OnShow?.Invoke();
        }

        private void SetInvisible()
        {
            if (!_controlsVisible)
                return;

            _controlsVisible = false;
            OnHide?.Invoke();
        }
    }
}
