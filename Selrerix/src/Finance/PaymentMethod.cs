using System.ComponentModel.DataAnnotations;
using Selrerix.Serialization;

namespace Selrerix.Finance;

/// <summary>
/// Methods of payment available in the system
/// </summary>
[EnumSerializationOptions(UseStrings = false)]
public enum PaymentMethod
{
    /// <summary>
    /// Serialized as numbers, not names, so these values must never change; None is zero.
    /// </summary>
    None = 0,

    Card = 1,

    [Display(Name = "ACH Direct debit")]
    ACH = 2,

    BankTransfer = 3,

    Check = 4,

    [Display(Name = "ACSS Pre-authorized debit")]
    ACSS = 5,

    Cash = 6
}
