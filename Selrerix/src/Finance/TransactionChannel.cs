namespace Selrerix.Finance;

/// <summary>
/// Possible types of flow required for completing a transaction
/// </summary>
public enum TransactionChannel
{
    /// <summary>
    /// Offline payment
    /// </summary>
    Offline = 1,

    /// <summary>
    /// Online payment using Stripe
    /// </summary>
    Stripe,

    /// <summary>
    /// Online payment using discounted balance
    /// </summary>
    Discount
}
