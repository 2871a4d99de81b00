using System;

namespace Selrerix.ExternalTypeExtensions;


public static class DateTimeExtensions
{
    /// <summary>
    /// Drops the time of day, and Kind becomes Unspecified.
    /// </summary>
    public static DateTime GetFirstDateOfTheMonth(this DateTime date) => new DateTime(date.Year, date.Month, 1);
}
