/*
 * Outfitter financial settings. The deposit and final payment methods are each optional and paired
 * with free text for other methods, alongside a payout method, bank and PayPal requisites, a
 * postal address and flags. Nullable enums separate an unset value from any chosen one.
 */
using Selrerix.Hunt.Domain.Outfitter;

namespace Selrerix.Hunt.Commands.Outfitters.Outfitter;

public class GetFinancialInfoResponse : ISelrerixResponse
{
	public string Country { get; set; } = null!;
	public Currency Currency { get; set; }
	public PaymentMethods? DepositPaymentMethods { get; set; }
	public string? OtherDepositPaymentMethods { get; set; }
	public PaymentMethods? FinalPaymentMethods { get; set; }
	public string? OtherFinalPaymentMethods { get; set; }
	public PayoutMethod? PayoutMethod { get; set; }
	public bool HasStripe { get; set; }
	public string? BankRequisites { get; set; }
	public string? PaypalRequisites { get; set; }
    public string? PostalAddress { get; set; }
    public bool OnlinePaymentsEnabled { get; set; }
}
