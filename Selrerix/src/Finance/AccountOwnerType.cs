namespace Selrerix.Finance;

/// <summary>
/// Types of account owners
/// </summary>
public enum AccountOwnerType
{
    /// <summary>
    /// Platform is the owner
    /// </summary>
    Platform = 1,

    /// <summary>
    /// Customer is the owner
    /// </summary>
    Customer
}
