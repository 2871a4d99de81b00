/*
 * Processes a transaction by id on behalf of a user set through Extend, and reports the resulting
 * TransactionState.
 */
using Selrerix.Finance;

namespace Selrerix.Hunt.Commands.Finance;

public class ProcessTransactionRequest : ISelrerixRequest<ProcessTransactionResponse>
{
    public string TransactionId { get; set; } = null!;
    
    public IUserInfo User { get; private set; } = null!;

    public void Extend(IUserInfo user) => User = user;
}

public class ProcessTransactionResponse : ISelrerixResponse
{
    public TransactionState State { get; set; }
}
