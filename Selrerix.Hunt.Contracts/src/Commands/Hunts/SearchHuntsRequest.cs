/*
 * Paged hunt search built on the shared search filter. UserLocation and Suggest are private-set
 * and can only be filled by Extend; the page values and Sort are nullable.
 */
using Selrerix.GeoIP;
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Hunt.Dto.SearchFilters;

namespace Selrerix.Hunt.Commands.Hunts
{
    public class SearchHuntsRequest : SearchFilterDto, ISelrerixRequest<SearchHuntsResponse>, IPagedRequest
    {
        public GeoInformation UserLocation { get; private set; }
        public bool? Suggest { get; private set; }
        public int? PageIndex { get; set; }
        public int? PageSize { get; set; }
        public SortCategory? Sort { get; set; }


        public void Extend(GeoInformation userLocation, bool? suggest)
        {
            UserLocation = userLocation;
            Suggest = suggest;
        }
    }
}
