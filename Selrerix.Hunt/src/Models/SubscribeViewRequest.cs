/*
 * Carries the hunt search filter to subscribe with.
 */
using Selrerix.Hunt.Api.Models.Hunts;

namespace Selrerix.Hunt.Models
{
	public class SubscribeViewRequest
	{
		public HuntSearchFilter Filter { get; set; }
	}
}
