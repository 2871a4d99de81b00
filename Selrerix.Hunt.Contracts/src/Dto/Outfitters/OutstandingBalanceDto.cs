/*
 * Outfitter balance summary: commission and debt totals in string-keyed decimal maps, plus lists
 * of unpaid bookings, each pairing a booking summary with one payment and an optional overdue
 * month count.
 */
using System;
using System.Collections.Generic;
using Selrerix.Hunt.Dto.Finance;

namespace Selrerix.Hunt.Dto.Outfitters
{
    public class OutstandingBalanceDto
    {
        public IDictionary<string, decimal> TotalOutstandingCommissions { get; set; }

        public IDictionary<string, decimal> OutfitterDebts { get; set; }

        /// <summary>
        /// CriticalOutfitterDebts and MinCriticalOverdueInMonths are separate values; nothing in
        /// this class computes one from the other or from OverdueInMonths.
        /// </summary>
        public IDictionary<string, decimal> CriticalOutfitterDebts { get; set; }

        public int MinCriticalOverdueInMonths { get; set; }

        /// <summary>
        /// Amounts owed the other way, with SelrerixDebtsList as the bookings behind them.
        /// </summary>
        public IDictionary<string, decimal> SelrerixDebts { get; set; }

        public IList<UnpaidBookingDto> OutfitterDebtsList { get; set; }

        public IList<UnpaidBookingDto> SelrerixDebtsList { get; set; }

        /// <summary>
        /// OverdueInMonths is nullable, so an entry can carry no overdue figure.
        /// </summary>
        public class UnpaidBookingDto
        {
            public BookingDto Booking { get; set; }

            public PaymentDto Payment { get; set; }

            public int? OverdueInMonths { get; set; }
        }

        /// <summary>
        /// Inside OutstandingBalanceDto this nested BookingDto is what the simple name binds to; it
        /// holds the commission and payout public ids for the deposit and the final payment.
        /// </summary>
        public class BookingDto
        {
            public string PublicId { get; set; }

            public int? HuntId { get; set; }

            public string HuntName { get; set; }

            public DateTime ArrivalDate { get; set; }

            public DateTime DepartureDate { get; set; }

            public decimal SelrerixFeePercent { get; set; }

            public string CustomerFirstName { get; set; }

            public string CustomerLastName { get; set; }

            public string DepositCommissionPublicId { get; set; }

            public string FinalPaymentCommissionPublicId { get; set; }

            public string DepositPayoutPublicId { get; set; }

            public string FinalPaymentPayoutPublicId { get; set; }
        }
    }
}
