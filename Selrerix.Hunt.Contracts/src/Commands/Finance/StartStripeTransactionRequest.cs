/*
 * Starts a Stripe transaction for a list of payments, optionally tied to an invoice, using a
 * chosen payment method and a return URL. The response gives the transaction id and a nullable
 * Stripe session URL.
 */
using Selrerix.Finance;

namespace Selrerix.Hunt.Commands.Finance;

public class StartStripeTransactionRequest : ISelrerixRequest<StartStripeTransactionResponse>
{
    public IUserInfo User { get; private set; } = null!;
    
    public IList<string> PaymentIds { get; set; } = null!;
    
    public string? InvoiceId { get; set; }
    
    public PaymentMethod PaymentMethod { get; set; }
    
    public string ReturnUrl { get; set; } = null!;

    public void Extend(IUserInfo user) => User = user;
}

public class StartStripeTransactionResponse : ISelrerixResponse
{
    public string TransactionId { get; set; } = null!;
    
    public string? StripeSessionUrl { get; set; }
}
