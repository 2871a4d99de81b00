/*
 * Base for species rows in the price calculator. It holds the species details, a display name and
 * a count that only accepts values inside the species' quota range. Fixed trophy rows start at
 * MaxQuota and flexible rows at MinQuota.
 */
using Selrerix.Domain;
using Selrerix.Hunt.Api.Models.Hunts;

namespace Selrerix.Hunt.ViewModels.HuntPriceCalculatorViewModels
{
    public class PriceSpeciesViewModel : PricePartViewModel
    {
        private string _name;
        private int _count;

        public PriceSpeciesViewModel(SpeciesDetails animal,
                                     HuntPriceCalculatorViewModel calculator,
                                     PricePartType type)
            : base(calculator, type)
        {
            Details = animal;
            Name = animal.Name;
            // The starting count still passes the range check. For any row except a flexible one,
            // that check reads Calculator.HuntDetails, so the calculator needs its hunt details
            // before such a row is built.
            Count = type switch
                    {
                        PricePartType.FixedTrophy => animal.MaxQuota,
                        PricePartType.FlexTrophy => animal.MinQuota,
                        _ => 0
                    };
        }

        public SpeciesDetails Details { get; }

        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }

        public int Count
        {
            get { return _count; }
            set
            {
                // Out-of-range values are silently ignored, not clamped, and the old count stays.
                if (GetQuotaRange().Contains(value))
                    SetProperty(ref _count, value);
            }
        }

        /// <summary>
        /// A flexible row is limited by the species quota alone. Other rows scale the quota by the
        /// package counts: for example, quota 1–2 with packages 1–3 gives 1–6.
        /// </summary>
        private Range<int> GetQuotaRange()
        {
            if (Type == PricePartType.FlexTrophy)
                return new Range<int>(Details.MinQuota, Details.MaxQuota);

            var min = Details.MinQuota * Calculator.HuntDetails.NumberOfPackagesMin;
            var max = Details.MaxQuota * Calculator.HuntDetails.NumberOfPackagesMax;

            return new Range<int>(min, max);
        }
    }
}
