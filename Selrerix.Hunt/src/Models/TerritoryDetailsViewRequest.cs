/*
 * Pairs a hunt map marker with the search filter in effect for the territory details view.
 */
using Selrerix.Hunt.Api.Models.Hunts;

namespace Selrerix.Hunt.Models
{
	public class TerritoryDetailsViewRequest
	{
		public TerritoryDetailsViewRequest()
		{
		}

		public TerritoryDetailsViewRequest(HuntMapMarker mapMarker, HuntSearchFilter filter)
		{
			MapMarker = mapMarker;
			Filter = filter;
		}

		public HuntMapMarker MapMarker { get; set; }

		public HuntSearchFilter Filter { get; set; }
	}
}
