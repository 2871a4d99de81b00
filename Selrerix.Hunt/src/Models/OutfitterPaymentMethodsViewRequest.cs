/*
 * Deposit and final payment methods an outfitter accepts, plus the bank details text.
 */
using Selrerix.Hunt.Domain.Outfitter;

namespace Selrerix.Hunt.Models;

public class OutfitterPaymentMethodsViewRequest
{
    public PaymentMethods? DepositPaymentMethods { get; set; }

    public PaymentMethods? FinalPaymentMethods { get; set; }

    public string BankDetailsRequisites { get; set; }
}
