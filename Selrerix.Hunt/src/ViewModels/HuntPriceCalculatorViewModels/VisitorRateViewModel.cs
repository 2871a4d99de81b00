/*
 * Daily cost summary for hunters or for guests: it takes the matching hunt rate, adds the matching
 * accommodation rate when one is given, and copies the matching percent and absolute discounts.
 * The discounts are stored here but not subtracted from DailyRate.
 */
using Selrerix.Hunt.Api.Models.Hunts;

namespace Selrerix.Hunt.ViewModels.HuntPriceCalculatorViewModels
{
    public class VisitorRateViewModel
    {
        public string Title { get; set; }

        public Currency Currency { get; set; }

        public decimal DailyRate { get; set; }

        public int PercentDiscount { get; set; }

        public decimal AbsoluteDiscount { get; set; }

        public VisitorRateViewModel(HuntDetails hunt, AccommodationDetails accommodation, bool isHunter)
        {
            Currency = hunt.Currency;

            Title = isHunter ? "Hunters" : "Guests";
            DailyRate = isHunter ? hunt.HunterRate : hunt.GuestRate;

            // For example, a hunter rate of 300 with accommodation at 100 gives 400; with no
            // accommodation the hunt rate stays as it is.
            if (accommodation != null)
                DailyRate += isHunter ? accommodation.HunterRate : accommodation.GuestRate;

            PercentDiscount = isHunter ? hunt.HunterDailyRatePercentDiscount : hunt.GuestDailyRatePercentDiscount;
            AbsoluteDiscount = isHunter ? hunt.HunterDailyRateAbsoluteDiscount : hunt.GuestDailyRateAbsoluteDiscount;
        }
    }
}
