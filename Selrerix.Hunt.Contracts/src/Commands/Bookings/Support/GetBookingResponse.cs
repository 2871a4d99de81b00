/*
 * Support-side reply describing one booking: its state, parties, remarks, arrival flag, review and
 * commission scheme. Unlike the hunter and outfitter detail replies, it does not extend
 * BookingReceiptDto, and it uses UserDto for both parties.
 */
using System;
using Selrerix.Hunt.Dto;
using Selrerix.Hunt.Dto.Bookings;

namespace Selrerix.Hunt.Commands.Bookings.Support;

public class GetBookingResponse : ISelrerixResponse
{
    public string PublicId { get; set; } = null!;

    public Domain.Booking.BookingType Type { get; set; }

    public Domain.Booking.BookingState BookingState { get; set; }

    public string BookingStateChangeReason { get; set; } = null!;

    public BookingCancellationRequestDto LastCancellationRequest { get; set; } = null!;

    public UserDto Hunter { get; set; } = null!;

    public UserDto Outfitter { get; set; } = null!;

    public int? NumberOfPackages { get; set; }

    public bool IsInstant { get; set; }

    /// <summary>
    /// Nullable, so the arrival status can be unknown as well as true or false.
    /// </summary>
    public bool? IsHunterArrived { get; set; }

    public string HunterRemarks { get; set; } = null!;

    public string OutfitterRemarks { get; set; } = null!;

    public DateTime CreatedOn { get; set; }

    public Dto.HunterReviews.HunterReviewDto HunterReview { get; set; } = null!;

    public Dto.Commission.CommissionSchemeDto CommissionScheme { get; set; } = null!;
}
