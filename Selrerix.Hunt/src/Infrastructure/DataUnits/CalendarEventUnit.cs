/*
 * Stored calendar event row with territory and date-range columns plus two JSON text fields
 * written by DataUnitsConverter.
 */
using System;

using SQLite;

namespace Selrerix.Hunt.Infrastructure.DataUnits
{
    public class CalendarEventUnit : DataUnit
    {
        public int TerritoryId { get; set; }

        public DateTime From { get; set; }

        public DateTime To { get; set; }

        public string CalendarEvent { get; set; }

        public string CalendarEventDetails { get; set; }
    }
}
