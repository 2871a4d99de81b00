/*
 * Combines the shared search filter with a free-text Query. UserLocation is private-set and can
 * only be filled by Extend; KeepEmpty is optional and nullable.
 */
using Selrerix.GeoIP;
using Selrerix.Hunt.Dto.SearchFilters;

namespace Selrerix.Hunt.Commands.Hunts
{
    public class PreSearchHuntsRequest : SearchFilterDto, ISelrerixRequest<PreSearchHuntsResponse>
    {
        public GeoInformation UserLocation { get; private set; }
        public string Query { get; set; }
        public bool? KeepEmpty { get; set; }


        public void Extend(GeoInformation userLocation)
        {
            UserLocation = userLocation;
        }
    }
}
