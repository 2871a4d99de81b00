/*
 * PackagePrice is zero and the default; each type has a Display label.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Domain.Hunts;

public enum HuntPriceType
{
    [Display(Name = "Package price")] PackagePrice = 0,
    [Display(Name = "Price from")] PriceFrom = 1,
    [Display(Name = "Daily rate fee")] DailyRateFee = 2
}
