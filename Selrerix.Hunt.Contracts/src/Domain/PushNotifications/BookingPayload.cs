/*
 * Push payload for the booking group that carries the booking id as a string, tagged with the
 * display name bookingId.
 */
using System.ComponentModel;

namespace Selrerix.Hunt.Domain.PushNotifications;

public class BookingPayload : PayloadBase
{
    [DisplayName("bookingId")] public string BookingId { get; set; }

    public BookingPayload(string bookingId) : base(PushNotificationGroup.Booking)
    {
        BookingId = bookingId;
    }
}
