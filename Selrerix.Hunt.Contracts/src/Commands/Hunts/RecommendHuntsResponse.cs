/*
 * Groups recommended hunts into seven separate lists of the same search-result type. Each list is
 * its own property and stays null if it is not assigned.
 */
using System.Collections.Generic;
using Selrerix.Hunt.Dto.Hunts;

namespace Selrerix.Hunt.Commands.Hunts
{
    public class RecommendHuntsResponse : ISelrerixResponse
    {
        public IList<HuntSearchResultDto> SimilarHunts { get; set; }
        public IList<HuntSearchResultDto> LocalHunts { get; set; }
        public IList<HuntSearchResultDto> PopularHunts { get; set; }
        public IList<HuntSearchResultDto> HotHunts { get; set; }
        public IList<HuntSearchResultDto> NewHunts { get; set; }
        public IList<HuntSearchResultDto> SubscriptionHunts { get; set; }
        public IList<HuntSearchResultDto> SuggestedHunts { get; set; }
    }
}
