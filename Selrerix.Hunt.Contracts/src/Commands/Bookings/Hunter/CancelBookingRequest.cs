/*
 * Describes a hunter cancelling a booking, with no data in the reply. Extend fills the booking id,
 * user name, location and agent, while Key and Reason are set directly.
 */
namespace Selrerix.Hunt.Commands.Bookings.Hunter;

public class CancelBookingRequest : ISelrerixRequest<VoidResponse>
{
    public string BookingPublicId { get; private set; } = null!;

    public string OptionalUserName { get; private set; } = null!;

    public GeoIP.GeoInformation UserLocation { get; private set; } = null!;

    public SelrerixAgent SelrerixAgent { get; private set; }

    public string? Key { get; set; }

    public string? Reason { get; set; }

    /// <summary>
    /// Must run before the request is handled, because the null! defaults leave these strings and
    /// the location null until then.
    /// </summary>
    public void Extend(string bookingPublicId, string optionalUserName, GeoIP.GeoInformation userLocation, SelrerixAgent selrerixAgent)
    {
        BookingPublicId = bookingPublicId;
        OptionalUserName = optionalUserName;
        UserLocation = userLocation;
        SelrerixAgent = selrerixAgent;
    }
}
