/*
 * Asks for Stripe fee figures; the location set by Extend is nullable, so it may be missing.
 */
using Selrerix.GeoIP;

namespace Selrerix.Hunt.Commands.Stripe;

public class GetStripeFeesRequest : ISelrerixRequest<GetStripeFeesResponse>
{
    public GeoInformation? UserLocation { get; private set; }

    public void Extend(GeoInformation? userLocation)
    {
        UserLocation = userLocation;
    }
}
