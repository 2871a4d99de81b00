/*
 * Paged hunt results plus animal synonym replacements as string pairs and an optional
 * BYHookDestinationId.
 */
using System.Collections.Generic;
using Selrerix.Hunt.Dto;
using Selrerix.Hunt.Dto.Hunts;

namespace Selrerix.Hunt.Commands.Hunts
{
    public class SearchHuntsResponse : PagedResponse<HuntSearchResultDto>, ISelrerixResponse
    {
        public List<KeyValuePair<string, string>> ReplacedAnimalSynonyms { get; set; }
        public int? BYHookDestinationId { get; set; }
    }
}
