/*
 * Pages through country regions as DestinationItemDto items, with an optional text query.
 */
using Selrerix.Hunt.Dto.Destinations;

namespace Selrerix.Hunt.Commands.Destinations
{
    public class GetCountryRegionsRequest : IPagedRequest, ISelrerixRequest<GetCountryRegionsResponse>
    {
        public int? PageIndex { get; set; }
        
        public int? PageSize { get; set; }
        
        /// <summary>
        /// The country may be given by id or by ISO code, and both are optional.
        /// </summary>
        public int? CountryId { get; set; }
        
        public string? CountryIsoCode { get; set; }
        
        public string? Query { get; set; }
    }

    public class GetCountryRegionsResponse : PagedResponse<DestinationItemDto>
    {
    }
}
