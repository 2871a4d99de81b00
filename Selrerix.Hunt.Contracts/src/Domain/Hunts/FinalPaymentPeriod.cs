/*
 * When the final payment falls, numbered 1 to 3, each labelled.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Domain.Hunts;

public enum FinalPaymentPeriod
{
    [Display(Name = "Before hunt")] BeforeHunt = 1,
    [Display(Name = "Onsite")] Onsite = 2,
    [Display(Name = "After hunt")] AfterHunt = 3
}
