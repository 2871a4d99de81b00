/*
 * Names an extra paid booking service and holds two stored amounts; nothing here converts one into
 * the other.
 */
using Selrerix.Hunt.Domain.Booking;

namespace Selrerix.Hunt.Dto.Bookings
{
    public class BookingExtraPaidServiceDto
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public decimal Amount { get; set; }

        public decimal AmountInUserCurrency { get; set; }
    }
}
