/*
 * Links one support transaction to a payment, giving its amount in transaction currency, payment
 * currency and USD.
 */
namespace Selrerix.Hunt.Dto.Finance
{
    public class PaymentTransactionSupportDto
    {
        public decimal AmountInTransactionCurrency { get; set; }

        public decimal AmountInPaymentCurrency { get; set; }

        public decimal AmountUsd { get; set; }

        public TransactionSupportDto Transaction { get; set; }
    }
}
