/*
 * Customer count, contact, currency, deposit status, remaining amount and notes for an external
 * calendar booking.
 */
using Selrerix.Hunt.Domain.Hunts;

namespace Selrerix.Hunt.Dto.Calendar
{
    public class ExternalBookingDetailsDto
    {
        public int CustomersCount { get; set; }

        public string ContactName { get; set; }

        public string ContactPhoneNumber { get; set; }

        public Currency Currency { get; set; }

        /// <summary>
        /// IsDepositPaid is nullable: paid, unpaid, or not stated.
        /// </summary>
        public bool? IsDepositPaid { get; set; }

        public decimal? RemainingAmount { get; set; }

        public string Notes { get; set; }
    }
}
