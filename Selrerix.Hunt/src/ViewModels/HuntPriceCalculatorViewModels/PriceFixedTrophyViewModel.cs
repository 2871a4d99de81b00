/*
 * Calculator row for a fixed-quota trophy species. Flexible-quota birds get an explanatory text
 * instead of a count label, and other species are either marked sold out when MaxQuota is 0 or
 * labelled like "3 x Name". The Count property hides the base Count so that the label follows
 * count changes.
 */
using Selrerix.Hunt.Api.Models.Hunts;
using Humanizer;

namespace Selrerix.Hunt.ViewModels.HuntPriceCalculatorViewModels
{
    public class PriceFixedTrophyViewModel : PriceSpeciesViewModel
    {
        private string _birdDetails;
        private bool _isSoldOut;

        public PriceFixedTrophyViewModel(SpeciesDetails animal, HuntPriceCalculatorViewModel calculator) : base(animal, calculator, PricePartType.FixedTrophy)
        {
            if (animal.FlexibleQuota && animal.IsBird)
            {
                // For example, MaxQuota 2 gives "Wild bird. You can shoot up to 2 birds.", while 0
                // points the user to the tour description.
                BirdDetails = animal.MaxQuota == 0
                                  ? "Wild bird. Please see tour description for details on quotas or local law restrictions (if any)."
                                  : "Wild bird. You can shoot up to " + "bird".ToQuantity(animal.MaxQuota) + ".";
            }
            else
            {
                // A sold-out species keeps its plain name, because no count label is set.
                if (animal.MaxQuota == 0)
                    IsSoldOut = true;
                else
                    Name = $"{animal.MaxQuota} x {animal.Name}";
            }
        }

        /// <summary>
        /// The base setter ignores out-of-range values, so the name changes only when the count
        /// actually changed. For example, 2 to 4 gives "4 x Name". Because the property hides
        /// rather than overrides, only calls through this type update the label.
        /// </summary>
        public new int Count
        {
            get { return base.Count; }
            set
            {
                var old = base.Count;
                base.Count = value;
                if (old != base.Count && !Details.FlexibleQuota && Details.MaxQuota > 0)
                    Name = $"{base.Count} x {Details.Name}";
            }
        }

        public string BirdDetails
        {
            get { return _birdDetails; }
            set { SetProperty(ref _birdDetails, value); }
        }

        public bool IsSoldOut
        {
            get { return _isSoldOut; }
            set { SetProperty(ref _isSoldOut, value); }
        }
    }
}
