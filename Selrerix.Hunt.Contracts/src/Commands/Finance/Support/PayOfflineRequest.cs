/*
 * Pays several payments offline with one amount, currency, date and method, plus the
 * PaidToSelrerix and notification suppression flags. The user comes through Extend, and the
 * created transaction id is returned.
 */
using Selrerix.Finance;

namespace Selrerix.Hunt.Commands.Finance.Support;

public class PayOfflineRequest : ISelrerixRequest<PayOfflineResponse>
{
    public IList<string> PaymentIds { get; set; } = null!;
    
    public decimal Amount { get; set; }

    public SelrerixCurrency Currency { get; set; }
    
    public DateTime PaymentDate { get; set; } 
    
    public bool PaidToSelrerix { get; set; }
    
    public bool SuppressNotifications { get; set; }
    
    public PaymentMethod PaymentMethod { get; set; }
    
    public IUserInfo User { get; private set; } = null!;

    public void Extend(IUserInfo user) => User = user;
}

public class PayOfflineResponse : ISelrerixResponse
{
    public string TransactionId { get; set; } = null!;
}
