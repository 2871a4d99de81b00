/*
 * Two-way binding between a Range<float> and a RangeSliderControl's two selected thumbs.
 * SetValueImpl moves both thumbs to the range's Min and Max. SubscribeToEvents weakly hooks the
 * lower and upper value-changed events, and either one builds a new Range from both current
 * selections and sends it to the source. Dispose drops both subscriptions before the base class
 * disposes.
 */
using System;

using Selrerix.Domain;

using MvvmCross.Binding;
using MvvmCross.Platforms.Android.Binding.Target;
using MvvmCross.Platforms.Android.WeakSubscription;

using Xamarin.RangeSlider;


namespace Selrerix.Hunt.Droid.Binders
{
    public class RangeSliderValueBinding
        : MvxAndroidTargetBinding
    {
        private IDisposable _minSubscription;
        private IDisposable _maxSubscription;

        public RangeSliderValueBinding(object target)
            : base(target)
        {
        }

        protected RangeSliderControl RangeSlider => Target as RangeSliderControl;
        public override Type TargetValueType => typeof (Range<float>);
        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        protected override void SetValueImpl(object target, object value)
        {
            if (RangeSlider is null)
            {
                return;
            }

            // A value that is not a Range<float> throws here; a null range leaves the slider
            // unchanged.
            var range = (Range<float>) value;

            if (range == null)
            {
                return;
            }

            // Min is set before Max, and both setters are passed false as their second argument.
            RangeSlider.SetSelectedMinValue(range.Min, false);
            RangeSlider.SetSelectedMaxValue(range.Max, false);
        }

        public override void SubscribeToEvents()
        {
            if (RangeSlider is null)
            {
                return;
            }

            // Both events share one handler, so a change to either thumb reports the whole range.
            _minSubscription = RangeSlider.WeakSubscribe(nameof(RangeSlider.LowerValueChanged), HandleValueChanged);
            _maxSubscription = RangeSlider.WeakSubscribe(nameof(RangeSlider.UpperValueChanged), HandleValueChanged);
        }

        private void HandleValueChanged(object sender, EventArgs e)
        {
            if (RangeSlider is null)
            {
                return;
            }

            // Built from both current selections, so moving only the lower thumb of 10–50 to 20
            // sends Range(20, 50).
            var range = new Range<float>(RangeSlider.GetSelectedMinValue(), RangeSlider.GetSelectedMaxValue());
            FireValueChanged(range);
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                _minSubscription?.Dispose();
                _minSubscription = null;
                _maxSubscription?.Dispose();
                _maxSubscription = null;
            }

            base.Dispose(isDisposing);
        }
    }
}
