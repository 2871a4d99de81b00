/*
 * Extends the new-booking parameters with a booking type, contact details, remarks and a timezone
 * offset. Data annotations require the first name, phone and email, and cap every string field's
 * length.
 */
using System.ComponentModel.DataAnnotations;
using Selrerix.Hunt.Dto.Bookings;
using Selrerix.Hunt.Domain.Booking;

namespace Selrerix.Hunt.Commands.Bookings;

public sealed class CreateBookingRequest : NewBookingParametersDto, ISelrerixRequest<CreateBookingResponse>
{
	public IUserInfo? User { get; private set; } = default!;
	
	public string? ReferralCode { get; private set; }

	public BookingType BookingType { get; set; }

	[Required]
	[MaxLength(128)]
	public string FirstName { get; set; } = default!;

	[MaxLength(128)]
	public string? LastName { get; set; }

	[Required]
	[MaxLength(32)]
	public string? Phone { get; set; }

	[Required]
	[MaxLength(64)]
	public string? Email { get; set; }

	[MaxLength(500)]
	public string? Remarks { get; set; }

	/// <summary>
	/// Timezone Offset in minutes
	/// </summary>
	public int TimezoneOffset { get; set; }

	/// <summary>
	/// User and ReferralCode have private setters, so only this method fills them; both accept
	/// null.
	/// </summary>
	public void Extend(IUserInfo? userInfo, string? referralCode)
	{
		User = userInfo;
		ReferralCode = referralCode;
	}
}
