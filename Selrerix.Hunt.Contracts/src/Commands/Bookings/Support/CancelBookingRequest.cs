/*
 * Asks to cancel a booking with an optional reason. The two nullable flags let the caller leave
 * notifications and financial implications unset, and Extend supplies the booking id and user
 * name.
 */
namespace Selrerix.Hunt.Commands.Bookings.Support;

public sealed class CancelBookingRequest : ISelrerixRequest<VoidResponse>
{
	public string BookingPublicId { get; private set; } = default!;

	public string UserName { get; private set; } = default!;

	public string? Reason { get; set; }

	public bool? SendNotifications { get; set; }

	public bool? SkipFinancialImplications { get; set; }

	public void Extend(string bookingPublicId, string userName)
	{
		BookingPublicId = bookingPublicId;
		UserName = userName;
	}
}
