/*
 * Flat text description of a booked hunt's place, accommodation, travel notes, included and
 * excluded services and payment terms. The whole class is marked Obsolete, so any remaining use
 * still builds but gets a warning.
 */
using System;
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Serialization;

namespace Selrerix.Hunt.Dto.Bookings
{
    // Obsolete since 2024-07-12 Use BookingHuntDto instead
    [Obsolete("2024-07-12 Use BookingHuntDto instead")]
    public class BookingHuntDescriptionDto
    {
        /// <summary>
        /// CurrencyName and Currency are independent properties and nothing here keeps them in
        /// step, so a producer that still fills both must set each.
        /// </summary>
        [Obsolete("Use Currency")]
        public string CurrencyName { get; set; }

        public string HuntName { get; set; }

        public string TerritoryName { get; set; }

        public string TerritoryCountryName { get; set; }

        public string TerritoryCountryRegionName { get; set; }

        public string AccommodationName { get; set; }

        public string NearestAirport { get; set; }

        public string NavigationGuidelines { get; set; }

        public string ServicesIncludedInPrice { get; set; }

        public string OtherServicesIncludedInPrice { get; set; }

        public string ServicesNotIncludedInPrice { get; set; }

        public string Wounding { get; set; }

        public FinalPaymentPeriod FinalPaymentPeriod { get; set; }

        [SingleFlagValue]
        public HuntingMethods TourType { get; set; }

        public Currency Currency { get; set; }
    }
}
