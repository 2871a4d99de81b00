/*
 * Deposit rules numbered 1 to 4, each with a Display label; BasedOnTourPrice shows as Based on
 * trip price.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Domain.Hunts;

public enum DepositType
{
    [Display(Name = "No deposit required")]
    NoDeposit = 1,

    [Display(Name = "Based on daily rate")]
    BasedOnDailyRate = 2,

    [Display(Name = "Based on trip price")]
    BasedOnTourPrice = 3,

    [Display(Name = "Fixed sum")]
    FixedSum = 4
}
