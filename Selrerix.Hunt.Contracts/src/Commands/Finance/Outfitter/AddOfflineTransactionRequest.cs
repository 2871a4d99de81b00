/*
 * Records an offline transaction against one payment, with an amount and an optional comment. The
 * acting user is attached through Extend, and the new transaction id is returned.
 */
using Selrerix.Finance;

namespace Selrerix.Hunt.Commands.Finance.Outfitter;

public class AddOfflineTransactionRequest : ISelrerixRequest<AddOfflineTransactionResponse>
{
    public IUserInfo User { get; private set; } = null!;

    public string PaymentId { get; set; } = null!;
    
    public decimal Amount { get; set; }

    public string? Comment { get; set; }

    public void Extend(IUserInfo user) => User = user;
}

public class AddOfflineTransactionResponse : ISelrerixResponse
{
    public string TransactionId { get; set; } = null!;
}
