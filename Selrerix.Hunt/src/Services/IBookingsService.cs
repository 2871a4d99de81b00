/*
 * Booking contract split by role. Hunters list, view, cancel and move bookings and confirm or
 * decline move requests; every hunter action takes a booking id plus a key string. Outfitters list
 * bookings by state, view, accept, decline, cancel and move them, answer move requests and toggle
 * territory blocking. List and detail reads take a DataReadMode, and each action returns the
 * updated booking details. BookHunt takes hunt details, the booking details returned by
 * GetBookHuntDetails and a create request.
 */
using Selrerix.Hunt.Api.Models.Hunts;
using Selrerix.Hunt.Commands.Bookings;
using Selrerix.Hunt.Commands.Bookings.Hunter;
using Selrerix.Hunt.Dto.Bookings;
using Selrerix.Hunt.Domain.Booking;
using Selrerix.Mobile.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GetOutfitterBookingsResponse = Selrerix.Hunt.Commands.Bookings.Outfitter.GetBookingsResponse;
using GetOutfitterBookingDetailsResponse = Selrerix.Hunt.Commands.Bookings.Outfitter.GetBookingDetailsResponse;

namespace Selrerix.Hunt.Services;

/// <summary>
/// The aliases above give the outfitter GetBookingsResponse and GetBookingDetailsResponse their own
/// names, separate from the hunter types imported from Commands.Bookings.Hunter.
/// </summary>
public interface IBookingsService
{
    bool IsReloading { get; }

    /// <summary>
    /// Settable, so callers can record which booking is current.
    /// </summary>
    string CurrentBookingId { get; set; }

    Task<GetBookingsResponse> GetHunterBookings(DataReadMode readMode, int index, int size);

    /// <summary>
    /// Hunter details need a Currency and a key besides the id, while outfitter details take only
    /// the id.
    /// </summary>
    Task<GetBookingDetailsResponse> GetHunterBookingDetails(DataReadMode readMode, string bookingId, Currency currency, string key);

    Task<GetBookingDetailsResponse> CancelHunterBooking(string bookingId, string key, string reason);

    Task<GetBookingDetailsResponse> MoveHunterBooking(string bookingId, string key, DateTime arrivalDate, string comment);

    Task<GetBookingDetailsResponse> ConfirmMoveHunterBooking(string bookingId, string key);

    Task<GetBookingDetailsResponse> DeclineMoveHunterBooking(string bookingId, string key, string comment);

    Task<GetHuntBookDetailsResponse> GetBookHuntDetails(BookingParameters bookingParameters);

    /// <summary>
    /// states is optional and defaults to null.
    /// </summary>
    Task<GetOutfitterBookingsResponse> GetOutfitterBookings(DataReadMode readMode, int index, int size, IList<BookingState> states = null);

    Task<GetOutfitterBookingDetailsResponse> GetOutfitterBookingDetails(DataReadMode readMode, string bookingId);

    Task<GetOutfitterBookingDetailsResponse> AcceptOutfitterBooking(string bookingId);

    Task<GetOutfitterBookingDetailsResponse> DeclineOutfitterBooking(string bookingId, string reason);
    
    Task<GetOutfitterBookingDetailsResponse> CancelOutfitterBooking(string bookingId, string reason);

    Task<GetOutfitterBookingDetailsResponse> MoveOutfitterBooking(string bookingId, DateTime arrivalDate, string comment);

    Task<GetOutfitterBookingDetailsResponse> ChangeBlockTerritoryOutfitterBooking(string bookingId, bool blockTerritory);

    Task<GetOutfitterBookingDetailsResponse> ConfirmMoveOutfitterBooking(string bookingId);

    Task<GetOutfitterBookingDetailsResponse> DeclineMoveOutfitterBooking(string bookingId, string reason);

    Task<CreateBookingResponse> BookHunt(HuntDetails huntDetails, GetHuntBookDetailsResponse bookingDetails, CreateBookingRequest bookingRequest);
}
