/*
 * Header row that separates the primary species group from the additional species group in the
 * calculator list.
 */
namespace Selrerix.Hunt.ViewModels.HuntPriceCalculatorViewModels
{
    public class PriceSpeciesCategoryViewModel : PricePartViewModel
    {
        private bool _isPrimary;
        private string _name;

        public PriceSpeciesCategoryViewModel(bool isPrimary,
                                             bool isSelect,
                                             HuntPriceCalculatorViewModel calculator)
            : base(calculator, PricePartType.TrophyCategoryHeader)
        {
            IsPrimary = isPrimary;
            // Primary with isSelect gives "Select species", primary without it gives "Species",
            // and a non-primary header is "Additional species" whatever isSelect is.
            Name = isPrimary ? isSelect ? "Select species" : "Species" : "Additional species";
        }

        public bool IsPrimary
        {
            get { return _isPrimary; }
            private set { SetProperty(ref _isPrimary, value); }
        }

        public string Name
        {
            get { return _name; }
            private set { SetProperty(ref _name, value); }
        }
    }
}
