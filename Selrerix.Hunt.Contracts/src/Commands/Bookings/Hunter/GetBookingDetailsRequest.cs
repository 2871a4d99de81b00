/*
 * Defines the hunter-side booking details query and its reply. The request gets its booking id,
 * user name, location and roles through Extend, and takes an optional Currency set directly. The
 * reply extends BookingReceiptDto with booking state, the two parties, payments, insurance flags
 * and a block of obsolete fields.
 */
using System.Collections.Generic;
using Selrerix.Hunt.Dto.Bookings;
using Selrerix.Hunt.Domain.Booking;
using System;
using Selrerix.Hunt.Domain.Transactions;
using Selrerix.Hunt.Dto.Finance;
using Selrerix.Hunt.Dto.HunterReviews;
using Selrerix.Hunt.Dto.Vouchers;
using Selrerix.Hunt.Dto;

namespace Selrerix.Hunt.Commands.Bookings.Hunter;

public class GetBookingDetailsRequest : ISelrerixRequest<GetBookingDetailsResponse>
{
    public string BookingPublicId { get; private set; } = null!;

    public string OptionalUserName { get; private set; } = null!;

    public GeoIP.GeoInformation UserLocation { get; private set; } = null!;

    public ISet<string> UserRoles { get; private set; } = null!;

    public string? Key { get; set; }
    
    /// <summary>
    /// Nullable, so a request may leave the currency unset.
    /// </summary>
    public Currency? Currency { get; set; }

    public void Extend(string bookingPublicId, string optionalUserName, GeoIP.GeoInformation userLocation, ISet<string> userRoles)
    {
        BookingPublicId = bookingPublicId;
        OptionalUserName = optionalUserName;
        UserLocation = userLocation;
        UserRoles = userRoles;
    }
}

/// <summary>
/// Inherits the receipt fields of BookingReceiptDto and adds booking-level data for the hunter
/// view.
/// </summary>
public class GetBookingDetailsResponse : BookingReceiptDto, ISelrerixResponse
{
    public string PublicId { get; set; } = null!;

    public BookingType Type { get; set; }

    public BookingState BookingState { get; set; }

    public string BookingStateChangeReason { get; set; } = null!;

    public bool IsInstant { get; set; }

    public string HunterRemarks { get; set; } = null!;

    /// <summary>
    /// Nullable, so a booking can carry no package count at all.
    /// </summary>
    public int? NumberOfPackages { get; set; }

    public BookingHunterDto Hunter { get; set; } = null!;

    public BookingOutfitterDto Outfitter { get; set; } = null!;

    public IList<BookingExtraPaidServiceDto> ExtraPaidServices { get; set; } = null!;

    public BookingDatesMoveRequestDto LastMoveDatesRequest { get; set; } = null!;

    public HunterDepositPaymentDto Deposit { get; set; } = null!;

    public HunterFinalPaymentDto FinalPayment { get; set; } = null!;

    public DateTime CreatedOn { get; set; }

    public bool IsInsuranceAvailable { get; set; }

    public bool CanOrderInsurance { get; set; }

    public TravelexInsuranceDetailsDto TravelexInsuranceDetails { get; set; } = null!;

    /// <summary>
    /// Members marked obsolete from here down stay public properties, but any code that references
    /// them raises a compiler warning.
    /// </summary>
    [Obsolete("2024-07-12")]
    public BookingDatesMoveRequestDto LastVersion { get; set; } = null!;

    [Obsolete("2024-07-12")]
    public string CustomerRemarks { get; set; } = null!;

    [Obsolete("2024-07-12")]
    public int? DepositDeadlineInDaysAfterBooking { get; set; }

    /// <summary>
    /// CreateDate is a separate property from CreatedOn, so code must set each one it needs;
    /// setting one leaves the other at its default.
    /// </summary>
    [Obsolete("2024-07-12")]
    public DateTime CreateDate { get; set; }

    /// <summary>
    /// Customer and Hunter share a type but are separate properties, so filling one does not fill
    /// the other.
    /// </summary>
    [Obsolete("2024-07-12")]
    public BookingHunterDto Customer { get; set; } = null!;

    [Obsolete("2024-07-12")]
    public BookingHuntDescriptionDto HuntDescription { get; set; } = null!;

    [Obsolete("2024-07-12")]
    public BookingPaymentStructureDto PaymentStructure { get; set; } = null!;
}
