/*
 * Immutable date range whose ends are both optional; From or To may be null.
 */
using System;
using System.Linq;

namespace Selrerix.Hunt.Models
{
    public class DatePeriod
    {
        public DatePeriod(DateTime? from, DateTime? to)
        {
            From = from;
            To = to;
        }

        public DateTime? From { get; private set; }

        public DateTime? To { get; private set; }
    }
}
