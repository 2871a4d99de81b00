/*
 * Hunter request to move a booking to a new arrival date, answered with VoidResponse. The body
 * supplies Remarks, NewArrivalDate and Key. Extend fills the booking public id, OptionalUserName,
 * the caller's GeoInformation and SelrerixAgent, all of which have private setters.
 */
using Selrerix.GeoIP;

namespace Selrerix.Hunt.Commands.Bookings.Hunter;

public class MoveBookingRequest : ISelrerixRequest<VoidResponse>
{
    public string BookingPublicId { get; private set; }
    public string OptionalUserName { get; private set; }
    public GeoInformation UserLocation { get; private set; }
    public SelrerixAgent SelrerixAgent { get; private set;  }
    
    public string Remarks { get; set; }

    /// <summary>
    /// Only the new arrival date is sent; the request has no departure field.
    /// </summary>
    public DateTime NewArrivalDate { get; set; }
    
    public string Key { get; set; }
    
    public void Extend(string bookingPublicId, string optionalUserName, GeoInformation userLocation, SelrerixAgent selrerixAgent)
    {
        BookingPublicId = bookingPublicId;
        OptionalUserName = optionalUserName;
        UserLocation = userLocation;
        SelrerixAgent = selrerixAgent;
    }
}
