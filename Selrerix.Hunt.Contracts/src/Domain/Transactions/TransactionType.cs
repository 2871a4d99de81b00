namespace Selrerix.Hunt.Domain.Transactions
{
    /// <summary>
    /// Implicit values, so Charge is 0 and also the default of an unset field.
    /// </summary>
    public enum TransactionType
    {
        /// <summary>
        /// Creditor pays a bill.
        /// </summary>
        Charge,
        /// <summary>
        /// Debitor pays a bill.
        /// </summary>
        Refund,
    }
}
