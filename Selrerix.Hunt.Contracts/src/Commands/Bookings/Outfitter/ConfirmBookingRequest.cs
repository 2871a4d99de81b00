/*
 * Carries an outfitter's confirmation of a booking, answered with no data. Extend sets the booking
 * id, user name, location and agent; the strings and location stay null until then, and Key is the
 * only directly settable value.
 */
namespace Selrerix.Hunt.Commands.Bookings.Outfitter;

public class ConfirmBookingRequest : ISelrerixRequest<VoidResponse>
{
    public string BookingPublicId { get; private set; } = null!;

    public string OptionalUserName { get; private set; } = null!;
    
    public GeoIP.GeoInformation UserLocation { get; private set; } = null!;
    
    public SelrerixAgent SelrerixAgent { get; private set; }

    public string? Key { get; set; }

    public void Extend(string bookingPublicId, string optionalUserName, GeoIP.GeoInformation userLocation, SelrerixAgent selrerixAgent)
    {
        BookingPublicId = bookingPublicId;
        OptionalUserName = optionalUserName;
        UserLocation = userLocation;
        SelrerixAgent = selrerixAgent;
    }
}
