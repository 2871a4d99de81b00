/*
 * Parameters for the hunt search view: filter, optional currency and sort order.
 */
using Selrerix.Hunt.Api.Models.Hunts;
using Selrerix.Hunt.Domain.Hunts;

namespace Selrerix.Hunt.Models
{
	public class SearchHuntsViewRequest
	{
		public SearchHuntsViewRequest()
		{
		}

		public HuntSearchFilter Filter { get; set; }

		public Currency? Currency { get; set; }

		public SortCategory SortCategory { get; set; }

		public static SearchHuntsViewRequest Default
		{
			// Each read builds a new instance with Currency left null, so callers can change it
			// freely.
			get => new SearchHuntsViewRequest
			{
				Filter = HuntSearchFilter.Default,
				SortCategory = SortCategory.BestMatch
			};
		}
	}
}
