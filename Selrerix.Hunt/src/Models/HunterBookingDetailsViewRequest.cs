/*
 * Navigation parameters identifying a hunter's booking, its key, and the FromBooking flag.
 */
namespace Selrerix.Hunt.Models;

public class HunterBookingDetailsViewRequest
{
	public string BookingId { get; set; }

	public string Key { get; set; }

    public bool FromBooking { get; set; }
}
