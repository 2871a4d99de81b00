/*
 * Defines the outfitter-side paged booking list. The request filters by user name, optional states
 * and an upcoming flag, and the reply is a PagedResponse of Item entries. Each Item summarises one
 * booking: its state, hunter, hunt or accommodation, currency, payments, voucher and last move
 * request, followed by flat obsolete fields.
 */
using Selrerix.Hunt.Dto.Bookings.Outfitter;
using Selrerix.Hunt.Domain.Booking;
using Selrerix.Hunt.Dto.Bookings;
using Selrerix.Hunt.Dto.Accommodations;
using Selrerix.Hunt.Dto.Finance;
using Selrerix.Hunt.Dto.Vouchers;
using System;
using System.Collections.Generic;
using Selrerix.Hunt.Dto;

namespace Selrerix.Hunt.Commands.Bookings.Outfitter;

/// <summary>
/// Same shape as the hunter-side list request; Extend sets only UserName.
/// </summary>
public class GetBookingsRequest : ISelrerixRequest<GetBookingsResponse>, IPagedRequest
{
    public string UserName { get; private set; } = null!;

    public int? PageIndex { get; set; }
    public int? PageSize { get; set; }

    /// <summary>
    /// Nullable list, so a caller can omit the state filter entirely.
    /// </summary>
    public IList<BookingState>? States { get; set; }

    public bool? UpcomingOnly { get; set; }

    public void Extend(string userName)
    {
        UserName = userName;
    }
}

/// <summary>
/// The page's element type is the nested Item class.
/// </summary>
public class GetBookingsResponse : PagedResponse<GetBookingsResponse.Item>, ISelrerixResponse
{
    /// <summary>
    /// Nested inside the response, so outside code refers to it as GetBookingsResponse.Item.
    /// </summary>
    public class Item
    {
        public string PublicId { get; set; } = null!;

        public BookingType Type { get; set; }

        public BookingState BookingState { get; set; }

        public string OuBookingState { get; set; } = null!;

        public BookingCancellationRequestDto LastCancellationRequest { get; set; } = null!;

        public bool StateUpdateNeeded { get; set; }

        public BookingAccommodationOrderDto AccommodationOrder { get; set; } = null!;

        public BookingHunterDto Hunter { get; set; } = null!;

        public bool? IsHunterArrived { get; set; }

        /// <summary>
        /// Non-nullable enum, so an item always carries a Currency value, which is the enum's
        /// default when never set.
        /// </summary>
        public Currency Currency { get; set; }

        /// <summary>
        /// HuntId is nullable, and Hunt and Accommodation start as null, so any of them can be
        /// missing from an item.
        /// </summary>
        public int? HuntId { get; set; }

        public BookingHuntItemDto Hunt { get; set; } = null!;

        public AccommodationItemDto Accommodation { get; set; } = null!;

        /// <summary>
        /// Only the payment entries appear here; the commission and payout entries are in the
        /// details reply.
        /// </summary>
        public PaymentDto Deposit { get; set; } = null!;

        public PaymentDto FinalPayment { get; set; } = null!;

        public VoucherOutfitterDto Voucher { get; set; } = null!;

        public BookingDatesMoveRequestDto LastMoveDatesRequest { get; set; } = null!;

        /// <summary>
        /// Obsolete flat fields from here down remain settable, but any code reference to them
        /// raises a compiler warning.
        /// </summary>
        [Obsolete("2024-07-12")]
        public DateTime ArrivalDate { get; set; }

        [Obsolete("2024-07-12")]
        public DateTime DepartureDate { get; set; }

        [Obsolete("2024-07-12")]
        public int HuntersCount { get; set; }

        [Obsolete("2024-07-12")]
        public int GuestsCount { get; set; }

        /// <summary>
        /// Amounts here are plain decimals, so unset ones read 0 rather than null.
        /// </summary>
        [Obsolete("2024-07-12")]
        public decimal TotalBilledAmount { get; set; }

        [Obsolete("2024-07-12")]
        public string CurrencyName { get; set; } = null!;

        [Obsolete("2024-07-12")]
        public decimal DepositBilledAmount { get; set; }

        [Obsolete("2024-07-12")]
        public decimal DepositPaidAmount { get; set; }

        [Obsolete("2024-07-12")]
        public bool DepositIsPaid { get; set; }

        [Obsolete("2024-07-12")]
        public decimal FinalPaymentBilledAmount { get; set; }

        [Obsolete("2024-07-12")]
        public decimal FinalPaymentPaidAmount { get; set; }

        [Obsolete("2024-07-12")]
        public bool FinalPaymentIsPaid { get; set; }

        /// <summary>
        /// The LastVersion fields are nullable, so each can be null on its own.
        /// </summary>
        [Obsolete("2024-07-12")]
        public BookingMoveDatesRequestState? LastVersionVersionState { get; set; }

        [Obsolete("2024-07-12")]
        public BookingMoveDatesRequestAuthor? LastVersionAuthor { get; set; }

        [Obsolete("2024-07-12")]
        public DateTime? LastVersionArrivalDate { get; set; }

        [Obsolete("2024-07-12")]
        public DateTime? LastVersionDepartureDate { get; set; }

        [Obsolete("2024-07-12")]
        public string HuntName { get; set; } = null!;

        [Obsolete("2024-07-12")]
        public IList<ImageV2Dto> HuntImages { get; set; } = null!;

        [Obsolete("2024-07-12")]
        public string CustomerFirstName { get; set; } = null!;

        [Obsolete("2024-07-12")]
        public string CustomerLastName { get; set; } = null!;

        [Obsolete("2024-07-12")]
        public string CustomerPhotoImageUri { get; set; } = null!;
    }
}
