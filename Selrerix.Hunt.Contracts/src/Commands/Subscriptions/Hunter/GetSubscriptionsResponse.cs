/*
 * Paged list of a hunter's saved search subscriptions. Each item carries its id, its search
 * filter, and optional tags and image URL.
 */
using System.Collections.Generic;
using Selrerix.Hunt.Dto.SearchFilters;

namespace Selrerix.Hunt.Commands.Subscriptions.Hunter;

public class GetSubscriptionsResponse : PagedResponse<GetSubscriptionsResponse.SubscriptionDto>, ISelrerixResponse
{
    public class SubscriptionDto
    {
        public int Id { get; set; }

        public IList<string>? Tags { get; set; }
        
        public string? ImageUrl { get; set; }
        public SearchFilterDto SearchFilter { get; set; }
    }
}
