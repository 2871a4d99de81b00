/*
 * One scheduled payment on a booking, with estimated and paid amounts and dates, remaining
 * balance, an optional base amount in its own currency, and pending transactions.
 */
using System;
using System.Collections.Generic;
using Selrerix.Hunt.Domain.Transactions;

namespace Selrerix.Hunt.Dto.Finance
{
    public class PaymentDto
    {
        public string PublicId { get; set; }

        public PaymentType Type { get; set; }

        public string Description { get; set; }

        public SelrerixCurrency Currency { get; set; }

        /// <summary>
        /// Estimated amount in Payment.Currency.
        /// </summary>
        public decimal EstAmount { get; set; }

        /// <summary>
        /// Estimated amount USD.
        /// </summary>
        public decimal EstAmountUsd { get; set; }

        /// <summary>
        /// EstDate is non-nullable and reads DateTime.MinValue if never set, unlike the nullable
        /// PaidDate.
        /// </summary>
        public DateTime EstDate { get; set; }

        public bool IsPaid { get; set; }

        /// <summary>
        /// Paid amount in Payment.Currency.
        /// </summary>
        public decimal PaidAmount { get; set; }

        public DateTime? PaidDate { get; set; }

        /// <summary>
        /// Stored on its own; nothing here derives it from EstAmount minus PaidAmount.
        /// </summary>
        public decimal RemainingUnpaidAmount { get; set; }

        public decimal? BaseAmount { get; set; }

        public SelrerixCurrency BaseAmountCurrency { get; set; }

        public string BookingPublicId { get; set; }

        public IList<TransactionDto> PendingTransactions { get; set; }
    }
}
