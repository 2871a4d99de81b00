namespace Selrerix.Finance;

/// <summary>
/// Types of accounts
/// </summary>
public enum AccountType
{
    /// <summary>
    /// Common account
    /// </summary>
    Common = 1,

    /// <summary>
    /// Stripe account
    /// </summary>
    Stripe
}
