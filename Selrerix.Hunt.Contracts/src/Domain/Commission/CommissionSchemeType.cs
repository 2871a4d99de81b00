/*
 * HuntPrice is zero, the value an unset scheme holds.
 */
namespace Selrerix.Hunt.Domain.Commission;

public enum CommissionSchemeType
{
    HuntPrice = 0,
    DailyRate = 1
}
