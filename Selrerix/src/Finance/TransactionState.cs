namespace Selrerix.Finance;

/// <summary>
/// Represents transaction lifecycle
/// </summary>
public enum TransactionState
{
    /// <summary>
    /// Created transaction, waiting for the payment to be performed
    /// </summary>
    NotPaid = 1,

    /// <summary>
    /// Payment is in progress with some provider, e.g. Stripe
    /// </summary>
    InProgress,

    /// <summary>
    /// Charged through Stripe, but not yet confirmed final result
    /// </summary>
    Charged,

    /// <summary>
    /// Performed successful payment, e.g. through Stripe
    /// </summary>
    Paid,

    /// <summary>
    /// Refunded full amount
    /// </summary>
    Refunded,

    /// <summary>
    /// Refunded partial amount
    /// </summary>
    RefundedPartially,

    /// <summary>
    /// Cancelled transaction before performing the payment
    /// </summary>
    Cancelled
}
