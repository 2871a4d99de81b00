/*
 * Declines a booking with an optional reason and a nullable notification flag. Unlike the similar
 * requests, it carries a full user info object, which Extend sets.
 */
namespace Selrerix.Hunt.Commands.Bookings.Support;

public sealed class DeclineBookingRequest : ISelrerixRequest<VoidResponse>
{
	public string BookingPublicId { get; private set; } = default!;

	public IUserInfo User { get; private set; } = default!;

	public string? Reason { get; set; }

	public bool? SendNotifications { get; set; }

	public void Extend(string bookingPublicId, IUserInfo user)
	{
		BookingPublicId = bookingPublicId;
		User = user;
	}
}
