/*
 * Marks a payment paid or unpaid by id, optionally suppressing notifications, for a user set
 * through Extend.
 */
namespace Selrerix.Hunt.Commands.Finance.Support;

public class SetPaymentStatusRequest : ISelrerixRequest<VoidResponse>
{
    public string PaymentId { get; set; } = null!;
    
    public bool IsPaid { get; set; }
    
    public bool SuppressNotifications { get; set; }
    
    public IUserInfo User { get; private set; } = null!;

    public void Extend(IUserInfo user) => User = user;
}
