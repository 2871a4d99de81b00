/*
 * Special offer landing page request keyed by slug and currency. UserLocation is filled only
 * through Extend and is null before that.
 */
using Selrerix.GeoIP;

namespace Selrerix.Hunt.Commands.LandingPages;

public class GetSpecialOfferLandingPageRequest : ISelrerixRequest<GetSpecialOfferLandingPageResponse>
{
    public GeoInformation UserLocation { get; private set; } = null!;
    public string Slug { get; set; } = null!;
    public SelrerixCurrency Currency { get; set; }

    public void Extend(GeoInformation userLocations)
    {
        UserLocation = userLocations;
    }
}
