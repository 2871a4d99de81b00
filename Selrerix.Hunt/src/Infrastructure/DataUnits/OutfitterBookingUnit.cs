/*
 * Stored outfitter booking row shaped like the hunter one, with an auto-increment Id, the public
 * BookingId and separate JSON strings for list and detail data.
 */
using SQLite;

namespace Selrerix.Hunt.Infrastructure.DataUnits
{
    public class OutfitterBookingUnit : DataUnit
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string BookingId { get; set; }

        public string Booking { get; set; }

        public string BookingDetails { get; set; }
    }
}
