/*
 * Support view of a payment: the PaymentDto amounts without the USD estimate or paid date, plus a
 * list of linked transactions with their converted amounts.
 */
using System.Collections.Generic;
using Selrerix.Hunt.Domain.Transactions;

namespace Selrerix.Hunt.Dto.Finance
{
    public class PaymentSupportDto
    {
        public string PublicId { get; set; }

        public PaymentType Type { get; set; }

        public string Description { get; set; }

        public SelrerixCurrency Currency { get; set; }

        /// <summary>
        /// Estimated amount in Payment.Currency.
        /// </summary>
        public decimal EstAmount { get; set; }

        public System.DateTime EstDate { get; set; }

        public bool IsPaid { get; set; }

        /// <summary>
        /// Paid amount in Payment.Currency.
        /// </summary>
        public decimal PaidAmount { get; set; }

        /// <summary>
        /// As in PaymentDto, the remaining amount is stored, not computed from EstAmount and
        /// PaidAmount.
        /// </summary>
        public decimal RemainingUnpaidAmount { get; set; }

        public IList<PaymentTransactionSupportDto> Transactions { get; set; }
    }
}
