/*
 * Carries an outfitter's confirmation of a booking move, with no data in the reply. Its shape
 * matches the hunter-side request of the same name, except that its user property is
 * OptionalUserName.
 */
namespace Selrerix.Hunt.Commands.Bookings.Outfitter;

public class ConfirmBookingMovementRequest : ISelrerixRequest<VoidResponse>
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
