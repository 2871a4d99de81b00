/*
 * Carries a hunter's confirmation of a booking move and expects no data back. The four identifying
 * values can be set only through Extend, which leaves Key as the one directly settable property.
 */
namespace Selrerix.Hunt.Commands.Bookings.Hunter;

public class ConfirmBookingMovementRequest : ISelrerixRequest<VoidResponse>
{
    public string BookingPublicId { get; private set; } = null!;

    public string UserName { get; private set; } = null!;

    public GeoIP.GeoInformation UserLocation { get; private set; } = null!;

    public SelrerixAgent SelrerixAgent { get; private set; }

    public string? Key { get; set; }

    public void Extend(string bookingPublicId, string userName, GeoIP.GeoInformation userLocation, SelrerixAgent selrerixAgent)
    {
        BookingPublicId = bookingPublicId;
        UserName = userName;
        UserLocation = userLocation;
        SelrerixAgent = selrerixAgent;
    }
}
