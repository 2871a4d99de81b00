/*
 * Carries an outfitter's request to complete a booking, with no data in the reply. It has no
 * directly settable property, so everything it carries comes through Extend.
 */
namespace Selrerix.Hunt.Commands.Bookings.Outfitter;

public class CompleteBookingRequest : ISelrerixRequest<VoidResponse>
{
    public string BookingPublicId { get; private set; } = null!;

    public string UserName { get; private set; } = null!;

    public GeoIP.GeoInformation UserLocation { get; private set; } = null!;

    public SelrerixAgent SelrerixAgent { get; private set; }

    public void Extend(string bookingPublicId, string userName, GeoIP.GeoInformation userLocation, SelrerixAgent selrerixAgent)
    {
        BookingPublicId = bookingPublicId;
        UserName = userName;
        UserLocation = userLocation;
        SelrerixAgent = selrerixAgent;
    }
}
