using System;

namespace Selrerix.Domain
{
    /// <summary>
    /// Closed date range with both bounds set.
    /// </summary>
    public class DateRange : Range<DateTime>
    {
        protected DateRange() { }

        public DateRange(DateTime min, DateTime max) : base(min, max)
        {
        }
    }
}
