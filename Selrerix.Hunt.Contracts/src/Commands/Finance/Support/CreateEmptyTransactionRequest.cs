/*
 * Creates a transaction between two account owners given by id, with an amount, currency, date and
 * method but no payment ids. The user comes through Extend, and the new transaction id is
 * returned.
 */
using Selrerix.Finance;

namespace Selrerix.Hunt.Commands.Finance.Support;

public class CreateEmptyTransactionRequest : ISelrerixRequest<CreateEmptyTransactionResponse>
{
    public IUserInfo User { get; private set; } = null!;
    
    public decimal Amount { get; set; }

    public SelrerixCurrency Currency { get; set; }
    
    public DateTime PaymentDate { get; set; } 
    
    public PaymentMethod PaymentMethod { get; set; }
    
    public int SrcAccountOwnerId { get; set; }
    
    public int DstAccountOwnerId { get; set; }
    
    public void Extend(IUserInfo user) => User = user;
}

public class CreateEmptyTransactionResponse : ISelrerixResponse
{
    public string TransactionId { get; set; } = null!;
}
