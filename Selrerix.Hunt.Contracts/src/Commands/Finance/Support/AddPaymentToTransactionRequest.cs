/*
 * Adds a payment to a transaction with a given amount, optionally suppressing notifications. The
 * acting user is set through Extend.
 */
namespace Selrerix.Hunt.Commands.Finance.Support;

public class AddPaymentToTransactionRequest : ISelrerixRequest<VoidResponse>
{
    public IUserInfo User { get; private set; } = null!;
    
    public string TransactionId { get; set; } = null!;
    
    public string PaymentId { get; set; } = null!;
    
    public decimal Amount { get; set; }

    public bool SuppressNotifications { get; set; }
    
    public void Extend(IUserInfo user) => User = user;
}
