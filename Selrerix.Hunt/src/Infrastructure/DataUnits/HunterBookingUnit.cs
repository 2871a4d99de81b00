/*
 * Stored hunter booking row. Id is redeclared as auto-increment, and the public BookingId plus
 * separate JSON strings for list and detail data sit beside it.
 */
using SQLite;

namespace Selrerix.Hunt.Infrastructure.DataUnits
{
    public class HunterBookingUnit : DataUnit
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string BookingId { get; set; }

        public string Booking { get; set; }

        public string BookingDetails { get; set; }
    }
}
