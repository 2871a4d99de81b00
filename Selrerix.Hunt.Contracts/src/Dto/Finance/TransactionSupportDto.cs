/*
 * Full transaction record for support: channel, currency, payment, debit, credit and fee amounts,
 * and lifecycle timestamps.
 */
using System;

namespace Selrerix.Hunt.Dto.Finance
{
    public class TransactionSupportDto
    {
        public string PublicId { get; set; }

        /// <summary>
        /// State is a string here, unlike the TransactionState enum in TransactionDto.
        /// </summary>
        public string State { get; set; }

        public string Channel { get; set; }

        public SelrerixCurrency Currency { get; set; }

        public decimal PaymentAmount { get; set; }

        public decimal DebitAmount { get; set; }

        public decimal CreditAmount { get; set; }

        public decimal TransactionFee { get; set; }

        public bool TransactionFeeCoveredByPayer { get; set; }

        public DateTime CreatedOn { get; set; }

        /// <summary>
        /// Only CreatedOn is non-nullable; every later timestamp is nullable.
        /// </summary>
        public DateTime? StartedOn { get; set; }

        public DateTime? ChargedOn { get; set; }

        public DateTime? PaidOn { get; set; }

        public DateTime? RefundedOn { get; set; }

        public decimal RefundedAmount { get; set; }

        public DateTime? CancelledOn { get; set; }

        /// <summary>
        /// IsFunded and FundedOn are set independently.
        /// </summary>
        public bool IsFunded { get; set; }

        public DateTime? FundedOn { get; set; }

        public string FundedBy { get; set; }

        public bool PaidToPlatform { get; set; }
    }
}
