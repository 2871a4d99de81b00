/*
 * Carries an outfitter's cancellation of a booking, with no data in the reply. Unlike the hunter
 * version it has no Key and names its user property UserName; Reason stays optional.
 */
namespace Selrerix.Hunt.Commands.Bookings.Outfitter;

public class CancelBookingRequest : ISelrerixRequest<VoidResponse>
{
    public string BookingPublicId { get; private set; } = null!;

    public string UserName { get; private set; } = null!;

    public GeoIP.GeoInformation UserLocation { get; private set; } = null!;

    public SelrerixAgent SelrerixAgent { get; private set; }

    public string? Reason { get; set; }

    public void Extend(string bookingPublicId, string userName, GeoIP.GeoInformation userLocation, SelrerixAgent selrerixAgent)
    {
        BookingPublicId = bookingPublicId;
        UserName = userName;
        UserLocation = userLocation;
        SelrerixAgent = selrerixAgent;
    }
}
