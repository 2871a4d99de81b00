/*
 * Two-way binding between an int and a SegmentView's selected index. SetValueImpl assigns
 * SelectedIndex from the source. A weak SegmentItemSelected subscription made in SubscribeToEvents
 * reports the event's P0 through FireValueChanged, and Dispose releases that subscription before
 * the base class disposes.
 */
using System;

using Com.Lansalio;

using Java.Nio;

using MvvmCross.Binding;
using MvvmCross.Platforms.Android.Binding.Target;
using MvvmCross.Platforms.Android.WeakSubscription;


namespace Selrerix.Hunt.Droid.Binders
{
    public class SegmentViewSelectBinding
        : MvxAndroidTargetBinding
    {
        private IDisposable _subscription;

        public SegmentViewSelectBinding(object target)
            : base(target)
        {
        }

        protected SegmentView SegmentView => Target as SegmentView;
        public override Type TargetValueType => typeof (int);
        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        protected override void SetValueImpl(object target, object value)
        {
            if (SegmentView is null)
            {
                return;
            }

            // The value must be a boxed int, and null throws on this cast.
            var selectedIndex = (int) value;
            SegmentView.SelectedIndex = selectedIndex;
        }

        public override void SubscribeToEvents()
        {
            if (SegmentView is null)
            {
                return;
            }

            // A weak subscription, released explicitly in Dispose.
            _subscription = SegmentView.WeakSubscribe<SegmentView, SegmentView.SegmentItemSelectedEventArgs>(nameof(SegmentView.SegmentItemSelected),
                HandleSelected);
        }

        private void HandleSelected(object sender, SegmentView.SegmentItemSelectedEventArgs e)
        {
            if (SegmentView is null)
            {
                return;
            }

            // Reports the event's own P0 rather than reading SelectedIndex back from the view.
            FireValueChanged(e.P0);
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                _subscription?.Dispose();
                _subscription = null;
            }

            base.Dispose(isDisposing);
        }
    }
}
