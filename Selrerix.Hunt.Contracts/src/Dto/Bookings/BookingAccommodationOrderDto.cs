/*
 * Holds the stay dates, head counts and per-person rates and discounts for a booking's
 * accommodation, as plain settable properties with no computation.
 */
using System;

namespace Selrerix.Hunt.Dto.Bookings
{
    public class BookingAccommodationOrderDto
    {
        public DateTime ArrivalDate { get; set; }

        public DateTime DepartureDate { get; set; }

        public int HuntersCount { get; set; }

        public int GuestsCount { get; set; }

        /// <summary>
        /// The accommodation rates are nullable, so "not set" stays apart from 0, while daily rates
        /// and discounts read as 0 when unset.
        /// </summary>
        public decimal? HuntersAccommodationRate { get; set; }

        public decimal? GuestsAccommodationRate { get; set; }

        public decimal HuntersDailyRate { get; set; }

        public decimal GuestsDailyRate { get; set; }

        public int HunterDailyRatePercentDiscount { get; set; }

        public int GuestDailyRatePercentDiscount { get; set; }

        public decimal HunterDailyRateAbsoluteDiscount { get; set; }

        public decimal GuestDailyRateAbsoluteDiscount { get; set; }
    }
}
