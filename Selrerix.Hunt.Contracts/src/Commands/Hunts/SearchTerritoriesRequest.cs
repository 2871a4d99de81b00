/*
 * Territory search that uses the shared search filter. UserLocation is private-set and can only be
 * filled through Extend.
 */
using Selrerix.GeoIP;
using Selrerix.Hunt.Dto.SearchFilters;

namespace Selrerix.Hunt.Commands.Hunts
{
    public class SearchTerritoriesRequest : SearchFilterDto, ISelrerixRequest<SearchTerritoriesResponse>
    {
        public GeoInformation UserLocation { get; private set; }


        public void Extend(GeoInformation userLocation)
        {
            UserLocation = userLocation;
        }
    }
}
