/*
 * Pages through destinations, optionally filtered by a query and a list of DestinationType values.
 */
using Selrerix.Hunt.Domain.Destinations;
using Selrerix.Hunt.Dto.Destinations;
using DestinationType = Selrerix.Hunt.Domain.Destinations.DestinationType;

namespace Selrerix.Hunt.Commands.Destinations
{
    public class GetDestinationsRequest : IPagedRequest, ISelrerixRequest<GetDestinationsResponse>
    {
        public int? PageIndex { get; set; }
        
        public int? PageSize { get; set; }
        
        public string? Query { get; set; }

        public IList<DestinationType>? Types { get; set; }
    }

    public class GetDestinationsResponse : PagedResponse<DestinationItemDto>
    {
        /// <summary>
        /// Extends the base item with its DestinationType and an optional country item.
        /// </summary>
        public class DestinationDto : DestinationItemDto
        {
            public DestinationType Type { get; set; }
            
            public DestinationItemDto? Country { get; set; }
        }
    }
}
