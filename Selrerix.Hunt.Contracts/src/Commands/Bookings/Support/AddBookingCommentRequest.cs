/*
 * Adds a comment to a booking. The client sends Message, which is required and at most 500
 * characters, while Extend supplies the booking id and user name.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Commands.Bookings.Support;

public sealed class AddBookingCommentRequest : ISelrerixRequest<VoidResponse>
{
	public string UserName { get; private set; } = default!;

	public string BookingId { get; private set; } = default!;

	[Required]
	[MaxLength(500)]
	public string? Message { get; set; }

	public void Extend(string bookingId, string userName)
	{
		BookingId = bookingId;
		UserName = userName;
	}
}
