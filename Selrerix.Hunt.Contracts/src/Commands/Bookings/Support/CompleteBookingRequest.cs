/*
 * Completes a booking with an optional reason and a nullable SendRateHunterEmail flag; Extend
 * fills the booking id and user name.
 */
namespace Selrerix.Hunt.Commands.Bookings.Support;
	
public sealed class CompleteBookingRequest : ISelrerixRequest<VoidResponse>
{
	public string BookingPublicId { get; private set; } = default!;

	public string UserName { get; private set; } = default!;

	public string? Reason { get; set; }

	public bool? SendRateHunterEmail { get; set; }

	public void Extend(string bookingPublicId, string userName)
	{
		BookingPublicId = bookingPublicId;
		UserName = userName;
	}
}
