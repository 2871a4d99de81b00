/*
 * General landing page request in which every slug and the territory id are optional, so any
 * combination of them may be null. UserLocation is private-set and stays null until Extend assigns
 * it.
 */
using Selrerix.GeoIP;

namespace Selrerix.Hunt.Commands.LandingPages;

public class GetLandingPageRequest : ISelrerixRequest<GetLandingPageResponse>
{
    public GeoInformation UserLocation { get; private set; } = null!;
    public string? DestinationSlug { get; set; }
    public string? AnimalSlug { get; set; }
    public string? HuntingMethodSlug { get; set; }
    public string? GameClassificationSlug { get; set; }
    public string? GuidanceTypeSlug { get; set; }
    public string? SpecialOfferSlug { get; set; }
    public int? TerritoryId { get; set; }

    public void Extend(GeoInformation userLocations)
    {
        UserLocation = userLocations;
    }
}
