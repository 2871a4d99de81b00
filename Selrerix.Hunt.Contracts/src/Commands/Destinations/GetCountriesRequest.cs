/*
 * Pages through countries with an optional text query. Each result item is a DestinationItemDto in
 * a PagedResponse.
 */
using Selrerix.Hunt.Dto.Destinations;

namespace Selrerix.Hunt.Commands.Destinations
{
    public class GetCountriesRequest : IPagedRequest, ISelrerixRequest<GetCountriesResponse>
    {
        public int? PageIndex { get; set; }
        
        public int? PageSize { get; set; }
        
        public string? Query { get; set; }
    }

    public class GetCountriesResponse : PagedResponse<DestinationItemDto>
    {
    }
}
