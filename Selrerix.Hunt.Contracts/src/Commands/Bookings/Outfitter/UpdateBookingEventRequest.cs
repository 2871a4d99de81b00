/*
 * Sets the calendar blocking type of a booking for an outfitter. The booking id and user name come
 * through Extend, and BlockingType reads as its enum default when unset.
 */
using Selrerix.Hunt.Domain.Calendar;

namespace Selrerix.Hunt.Commands.Bookings.Outfitter;

public class UpdateBookingEventRequest : ISelrerixRequest<VoidResponse>
{
    public string BookingPublicId { get; private set; } = null!;

    public string UserName { get; private set; } = null!;

    public CalendarLockType BlockingType { get; set; }

    public void Extend(string bookingPublicId, string userName)
    {
        BookingPublicId = bookingPublicId;
        UserName = userName;
    }
}
