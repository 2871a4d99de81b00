/*
 * Defines the outfitter-side booking details query and its reply. The request needs only the
 * booking id and user name from Extend, plus an optional Key. The reply extends BookingReceiptDto
 * with booking and calendar state, the hunter and the review, and a payment, commission and payout
 * entry for both the deposit and the final payment. It also holds the voucher and obsolete legacy
 * fields.
 */
using Selrerix.Hunt.Dto.Bookings;
using Selrerix.Hunt.Domain.Booking;
using System;
using System.Collections.Generic;
using Selrerix.Hunt.Domain.Calendar;
using Selrerix.Hunt.Domain.Transactions;
using Selrerix.Hunt.Dto.Finance;
using Selrerix.Hunt.Dto.HunterReviews;
using Selrerix.Hunt.Dto.Vouchers;

namespace Selrerix.Hunt.Commands.Bookings.Outfitter;

public class GetBookingDetailsRequest : ISelrerixRequest<GetBookingDetailsResponse>
{
    public string BookingPublicId { get; private set; } = null!;

    public string OptionalUserName { get; private set; } = null!;

    public string? Key { get; set; }
    
    /// <summary>
    /// Takes no location, roles or agent, unlike the hunter-side details request.
    /// </summary>
    public void Extend(string bookingPublicId, string optionalUserName)
    {
        BookingPublicId = bookingPublicId;
        OptionalUserName = optionalUserName;
    }
}

public class GetBookingDetailsResponse : BookingReceiptDto, ISelrerixResponse
{
    public string PublicId { get; set; } = null!;

    public BookingType Type { get; set; }

    public BookingState BookingState { get; set; }

    /// <summary>
    /// A string held apart from the BookingState enum; filling one does not fill the other.
    /// </summary>
    public string OuBookingState { get; set; } = null!;

    public string BookingStateChangeReason { get; set; } = null!;

    public BookingCancellationRequestDto LastCancellationRequest { get; set; } = null!;

    public bool StateUpdateNeeded { get; set; }

    public bool IsInstant { get; set; }

    /// <summary>
    /// Nullable, which allows an unset state beside true and false.
    /// </summary>
    public bool? IsHunterArrived { get; set; }
    
    public string HunterRemarks { get; set; } = null!;

    public string OutfitterRemarks { get; set; } = null!;

    public int? NumberOfPackages { get; set; }

    /// <summary>
    /// Both calendar fields are nullable, so a booking may have no linked calendar event and no
    /// blocking type.
    /// </summary>
    public int? CalendarEventId { get; set; }

    public CalendarLockType? CalendarEventBlockingType { get; set; }

    public BookingHunterDto Hunter { get; set; } = null!;

    public IList<BookingExtraPaidServiceDto> ExtraPaidServices { get; set; } = null!;

    public BookingDatesMoveRequestDto LastMoveDatesRequest { get; set; } = null!;

    public HunterReviewDto HunterReview { get; set; } = null!;

    /// <summary>
    /// A plain decimal, so it reads 0 when it has never been set.
    /// </summary>
    public decimal HunterOutstandingAmount { get; set; }

    /// <summary>
    /// The deposit and the final payment each come as three PaymentDto entries: the payment, its
    /// commission and its payout.
    /// </summary>
    public PaymentDto Deposit { get; set; } = null!;

    public PaymentDto DepositCommission { get; set; } = null!;

    public PaymentDto DepositPayout { get; set; } = null!;

    public PaymentDto FinalPayment { get; set; } = null!;

    public PaymentDto FinalPaymentCommission { get; set; } = null!;

    public PaymentDto FinalPaymentPayout { get; set; } = null!;

    public VoucherOutfitterDto Voucher { get; set; } = null!;

    public DateTime CreatedOn { get; set; }

    /// <summary>
    /// Obsolete members from here down still compile and stay public, but any reference to them
    /// raises a compiler warning.
    /// </summary>
    [Obsolete("2024-07-12")]
    public bool IsOutfitterActivated { get; set; }

    [Obsolete("2024-07-12")]
    public string CustomerRemarks { get; set; } = null!;

    [Obsolete("2024-07-12")]
    public VoucherDto PromoCode { get; set; } = null!;

    [Obsolete("2024-07-12")]
    public BookingDatesMoveRequestDto LastVersion { get; set; } = null!;

    [Obsolete("2024-07-12")]
    public int? DepositDeadlineInDaysAfterBooking { get; set; }

    [Obsolete("2024-07-12")]
    public DateTime CreateDate { get; set; }

    [Obsolete("2024-07-12")]
    public BookingHunterDto Customer { get; set; } = null!;

    [Obsolete("2024-07-12")]
    public decimal StripeFee { get; set; }

    [Obsolete("2024-07-12")]
    public Dto.Bookings.Outfitter.BookingOutfitterPaymentStructureDto PaymentStructure { get; set; } = null!;
    
    [Obsolete("2024-07-12")]
    public BookingHuntDescriptionDto HuntDescription { get; set; } = null!;
}
