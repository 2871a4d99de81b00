/*
 * Carries an outfitter's move of a booking to a new arrival date, with no data in the reply.
 * Unlike its sibling requests, Key here is non-nullable and initialised with null!, so it is null
 * when the caller omits it.
 */
using Selrerix.Hunt.Domain.Booking;
using System;

namespace Selrerix.Hunt.Commands.Bookings.Outfitter;

public class MoveBookingRequest : ISelrerixRequest<VoidResponse>
{
    public string BookingPublicId { get; private set; } = null!;

    public string OptionalUserName { get; private set; } = null!;

    public GeoIP.GeoInformation UserLocation { get; private set; } = null!;

    public SelrerixAgent SelrerixAgent { get; private set; }
    
    public string? Remarks { get; set; }

    public DateTime NewArrivalDate { get; set; }

    public string Key { get; set; } = null!;

    public void Extend(string bookingPublicId, string optionalUserName, GeoIP.GeoInformation userLocation, SelrerixAgent selrerixAgent)
    {
        BookingPublicId = bookingPublicId;
        OptionalUserName = optionalUserName;
        UserLocation = userLocation;
        SelrerixAgent = selrerixAgent;
    }
}
