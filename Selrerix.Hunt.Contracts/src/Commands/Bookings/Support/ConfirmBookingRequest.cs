/*
 * Confirms a booking with an optional reason; the booking id and user name have private setters
 * and come only through Extend.
 */
namespace Selrerix.Hunt.Commands.Bookings.Support;
	
public sealed class ConfirmBookingRequest : ISelrerixRequest<VoidResponse>
{
	public string BookingPublicId { get; private set; } = default!;

	public string UserName { get; private set; } = default!;

	public string? Reason { get; set; }

	public void Extend(string bookingPublicId, string userName)
	{
		BookingPublicId = bookingPublicId;
		UserName = userName;
	}
}
