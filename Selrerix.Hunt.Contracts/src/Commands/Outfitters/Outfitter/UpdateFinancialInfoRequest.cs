/*
 * Update of an outfitter's financial settings with the same optional payment, payout and
 * requisites fields as GetFinancialInfoResponse, but without currency, country, Stripe or
 * online-payments values. UserName and RealUserName are separate private-set values that Extend
 * fills.
 */
using Selrerix.Hunt.Domain.Outfitter;

namespace Selrerix.Hunt.Commands.Outfitters.Outfitter;

public class UpdateFinancialInfoRequest : ISelrerixRequest<VoidResponse>
{
	public string UserName { get; private set; } = null!;
	public string RealUserName { get; private set; } = null!;
	public PaymentMethods? DepositPaymentMethods { get; set; }
	public string? OtherDepositPaymentMethods { get; set; }
	public PaymentMethods? FinalPaymentMethods { get; set; }
	public string? OtherFinalPaymentMethods { get; set; }
	public PayoutMethod? PayoutMethod { get; set; }
	public string? BankRequisites { get; set; }
	public string? PaypalRequisites { get; set; }
    public string? PostalAddress { get; set; }

    public void Extend(
        string userName, 
        string realUserName)
    {
        UserName = userName;
        RealUserName = realUserName;
    }
}
