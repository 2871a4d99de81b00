/*
 * Carries a hunter's refusal of a booking move, with no data in the reply. Extend attaches the
 * booking id, user name, location and agent, while Key and Remarks are set directly.
 */
namespace Selrerix.Hunt.Commands.Bookings.Hunter;

public class DeclineBookingMovementRequest : ISelrerixRequest<VoidResponse>
{
    public string BookingPublicId { get; private set; } = null!;

    public string OptionalUserName { get; private set; } = null!;

    public GeoIP.GeoInformation UserLocation { get; private set; } = null!;
    
    public SelrerixAgent SelrerixAgent { get; private set; }

    public string? Key { get; set; }

    /// <summary>
    /// Declared non-nullable but starts as null, so a caller that omits it leaves it null.
    /// </summary>
    public string Remarks { get; set; } = null!;

    public void Extend(string bookingPublicId, string optionalUserName, GeoIP.GeoInformation userLocation, SelrerixAgent selrerixAgent)
    {
        BookingPublicId = bookingPublicId;
        OptionalUserName = optionalUserName;
        UserLocation = userLocation;
        SelrerixAgent = selrerixAgent;
    }
}
