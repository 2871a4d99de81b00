/*
 * Parameters for the search filter screen, whose ViewType is fixed by the constructor used: hunt
 * search or subscription mode.
 */
using Selrerix.Hunt.Api.Models.Hunts;
using Selrerix.Hunt.Domain.Hunts;

namespace Selrerix.Hunt.Models
{
	public class SearchFilterViewRequest
	{
		public HuntSearchFilter Filter { get; set; }
		public SortCategory OrderBy { get; set; }
		public int? SearchResultCount { get; set; }
		public int? SubscriptionId { get; set; }
		public SearchFilterViewType ViewType { get; set; }

		public SearchFilterViewRequest()
		{
		}

		public SearchFilterViewRequest(HuntSearchFilter filter, SortCategory orderBy, int? searchResultCount)
		{
			Filter = filter;
			OrderBy = orderBy;
			SearchResultCount = searchResultCount;
			ViewType = SearchFilterViewType.HuntsSearch;
		}

		public SearchFilterViewRequest(HuntSearchFilter filter, int? subscriptionId)
		{
			Filter = filter;
			SubscriptionId = subscriptionId;
			// A null subscriptionId means a new subscription: (filter, null) gives
			// CreateSubscription, (filter, 5) gives EditSubscription. The parameterless
			// constructor leaves ViewType at its default.
			ViewType = subscriptionId == null
				? SearchFilterViewType.CreateSubscription
				: SearchFilterViewType.EditSubscription;
		}
	}
}
