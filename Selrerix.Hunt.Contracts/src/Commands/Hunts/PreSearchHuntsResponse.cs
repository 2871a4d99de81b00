/*
 * Returns a search filter and a destination slug; both are reference types and may be null.
 */
using Selrerix.Hunt.Dto.SearchFilters;

namespace Selrerix.Hunt.Commands.Hunts
{
    public class PreSearchHuntsResponse : ISelrerixResponse
    {
        public SearchFilterDto Filter { get; set; }
        public string DestinationSlug { get; set; }
    }
}
