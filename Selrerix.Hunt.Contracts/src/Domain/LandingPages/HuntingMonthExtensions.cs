/*
 * Turns a date range into month flags, one bit per calendar month the range touches; a nullable
 * range missing either bound gives None.
 */
using Selrerix.Domain;

namespace Selrerix.Hunt.Domain.LandingPages;

public static class HuntingMonthExtensions
{
    public static HuntingMonth ToHuntingMonths(this DateRange range)
    {
        return Calculate(range.Min, range.Max);
    }

    public static HuntingMonth ToHuntingMonths(this NullableDateRange range)
    {
        if (range.Min.HasValue && range.Max.HasValue) return Calculate(range.Min.Value, range.Max.Value);
        return HuntingMonth.None;
    }

    private static HuntingMonth Calculate(DateTime from, DateTime to)
    {
        HuntingMonth result = HuntingMonth.None;
        // Starts at the first of from's month and stops before to. For example, Mar 15 to May 1
        // sets March and April but not May.
        for (DateTime date = new DateTime(from.Year, from.Month, 1); date < to; date = date.AddMonths(1))
        {
            result |= (HuntingMonth)(1 << (date.Month - 1));
        }

        return result;
    }
}
