/*
 * Declines a booking cancellation with an optional reason; Extend supplies the booking public id
 * and the acting user name.
 */
namespace Selrerix.Hunt.Commands.Bookings.Support;

public sealed class DeclineBookingCancellationRequest : ISelrerixRequest<VoidResponse>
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
