/*
 * Detaches one payment link, given by its integer id, from a transaction. The user is set through
 * Extend.
 */
namespace Selrerix.Hunt.Commands.Finance.Support;

public class RemovePaymentFromTransactionRequest : ISelrerixRequest<VoidResponse>
{
    public IUserInfo User { get; private set; } = null!;
    
    public string TransactionId { get; set; } = null!;
    
    public int PaymentTransactionId { get; set; }
    
    public bool SuppressNotifications { get; set; }
    
    public void Extend(IUserInfo user) => User = user;
}
