/*
 * Date range with optional ends, displayed as "day month-name year" for each end; a missing end
 * leaves that side blank.
 */
using System;

namespace Selrerix.Domain
{
    public class NullableDateRange : NullableRange<DateTime>
    {
        private NullableDateRange() { }

        public NullableDateRange(DateTime? min, DateTime? max)
            : base(min, max)
        {
        }

        public override string ToString()
        {
            return Min?.ToString("d MMMM yyyy") + " - " + Max?.ToString("d MMMM yyyy");
        }
    }
}
