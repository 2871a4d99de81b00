/*
 * Base for every row in the price calculator list. It holds the row kind and the owning
 * calculator, which subclasses use for quota limits and recalculation.
 */
using MvvmCross.ViewModels;

namespace Selrerix.Hunt.ViewModels.HuntPriceCalculatorViewModels
{
    public class PricePartViewModel : MvxViewModel
    {
        private HuntPriceCalculatorViewModel _calculator;

        public PricePartViewModel(HuntPriceCalculatorViewModel calculator, PricePartType type)
        {
            Calculator = calculator;
            Type = type;
        }

        /// <summary>
        /// Fixed at construction, it decides how a species row works out its starting count and
        /// allowed range.
        /// </summary>
        public PricePartType Type { get; private set; }

        public HuntPriceCalculatorViewModel Calculator
        {
            get { return _calculator; }
            set { SetProperty(ref _calculator, value); }
        }
    }
}
