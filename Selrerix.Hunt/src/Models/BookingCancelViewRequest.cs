/*
 * Navigation parameters identifying a booking, its key, and the cancellation kind to show.
 */
namespace Selrerix.Hunt.Models;

public class BookingCancelViewRequest
{
    public string BookingId { get; set; }

    public string Key { get; set; }

    public CancelBookingType CancelBookingType { get; set; }
}
