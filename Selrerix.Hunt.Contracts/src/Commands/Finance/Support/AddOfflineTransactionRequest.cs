/*
 * Support version of the offline transaction. Besides payment id and amount, it sets the currency,
 * payment date, method, the PaidToSelrerix flag and notification suppression. The user comes
 * through Extend. It shares its class names with the Outfitter namespace.
 */
using Selrerix.Finance;

namespace Selrerix.Hunt.Commands.Finance.Support;

public class AddOfflineTransactionRequest : ISelrerixRequest<AddOfflineTransactionResponse>
{
    public string PaymentId { get; set; } = null!;
    
    public decimal Amount { get; set; }

    public SelrerixCurrency Currency { get; set; }
    
    public DateTime PaymentDate { get; set; } 
    
    public bool PaidToSelrerix { get; set; }
    
    public bool SuppressNotifications { get; set; }
    
    public PaymentMethod PaymentMethod { get; set; }
    
    public IUserInfo User { get; private set; } = null!;

    public void Extend(IUserInfo user) => User = user;
}

public class AddOfflineTransactionResponse : ISelrerixResponse
{
    public string TransactionId { get; set; } = null!;
}
