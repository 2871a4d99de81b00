/*
 * Refunds a transaction by id, optionally without notifications, on behalf of a user set through
 * Extend.
 */
namespace Selrerix.Hunt.Commands.Finance.Support;

public class RefundTransactionRequest : ISelrerixRequest<VoidResponse>
{
    public string TransactionId { get; set; } = null!;
    
    public bool SuppressNotifications { get; set; }
    
    public IUserInfo User { get; private set; } = null!;

    public void Extend(IUserInfo user) => User = user;
}
