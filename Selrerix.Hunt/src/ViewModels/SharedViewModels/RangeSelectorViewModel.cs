/*
 * Holds the bounds, the chosen sub-range and an optional step for a range slider, and raises
 * change notifications for each. The constructors chain so the bounds are set first. The selected
 * range defaults to the full span unless explicit selected values replace it. The overloads that
 * take a step set Step last, which also updates StepEnabled.
 */
using Selrerix.Domain;
using MvvmCross.ViewModels;

namespace Selrerix.Hunt.ViewModels.SharedViewModels
{
    public class RangeSelectorViewModel : MvxViewModel
    {
        private float _minValue;
        private float _maxValue;
        private Range<float> _selectedRange;
        private float? _step;
        private bool _stepEnabled;

        /// <summary>
        /// Without arguments the bounds stay 0 and the selection is the range from 0 to 0.
        /// </summary>
        public RangeSelectorViewModel()
        {
            SelectedRange = new Range<float>(0, 0);
        }

        public RangeSelectorViewModel(float minValue, float maxValue)
        {
            MinValue = minValue;
            MaxValue = maxValue;
            SelectedRange = new Range<float>(minValue, maxValue);
        }

        public RangeSelectorViewModel(float minValue, float maxValue, float step)
            : this(minValue, maxValue)
        {
            Step = step;
        }

        public RangeSelectorViewModel(float minValue, float maxValue, float selectedMinValue, float selectedMaxValue)
            : this(minValue, maxValue)
        {
            SelectedRange = new Range<float>(selectedMinValue, selectedMaxValue);
        }

        public RangeSelectorViewModel(float minValue, float maxValue, float selectedMinValue, float selectedMaxValue, float step)
            : this(minValue, maxValue, selectedMinValue, selectedMaxValue)
        {
            Step = step;
        }

        public float MinValue
        {
            get => _minValue;
            set => SetProperty(ref _minValue, value);
        }

        public float MaxValue
        {
            get => _maxValue;
            set => SetProperty(ref _maxValue, value);
        }

        public Range<float> SelectedRange
        {
            get => _selectedRange;
            set => SetProperty(ref _selectedRange, value);
        }

        public float? Step
        {
            get => _step;
            set
            {
                SetProperty(ref _step, value);
                // A null step compares as false, so StepEnabled is false for null, zero or
                // negative steps. For example, a step of 0.5 enables it and null disables it.
                StepEnabled = _step > 0;
            }
        }

        public bool StepEnabled
        {
            get => _stepEnabled;
            private set => SetProperty(ref _stepEnabled, value);
        }
    }
}
