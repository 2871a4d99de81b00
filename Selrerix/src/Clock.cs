/*
 * Returns the real UTC time, or a preset time from Set until Reset, and derives the today and
 * offset values from that single source.
 */
using System;

namespace Selrerix
{
    /// <summary>
    /// Allow virtual time to be injected into time related functions
    /// </summary>
    public static class Clock
    {
        static DateTime? _presetUtcNow;

        public static DateTime UtcNow
            => _presetUtcNow ?? DateTime.UtcNow;

        public static DateTime UtcToday
            => UtcNow.Date;

        public static DateTime UtcNowWithOffset(TimeSpan utcOffset)
            => UtcNow.Add(utcOffset);

        public static DateTime UtcTodayWithOffset(TimeSpan utcOffset)
            => UtcNowWithOffset(utcOffset).Date;

        public static void Set(DateTime utcNow)
        {
            // Only the ticks are kept and relabelled as UTC, so a local time passed in is not
            // converted.
            _presetUtcNow = new DateTime(utcNow.Ticks, DateTimeKind.Utc);
        }

        public static void Reset()
        {
            _presetUtcNow = null;
        }
    }
}
