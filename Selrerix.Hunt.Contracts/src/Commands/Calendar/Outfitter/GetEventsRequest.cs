/*
 * Lists calendar events. From, To and TerritoryId are nullable, so each may be left unset, and
 * Extend sets the user name.
 */
namespace Selrerix.Hunt.Commands.Calendar.Outfitter
{
	public sealed class GetEventsRequest : ISelrerixRequest<GetEventsResponse>
	{
		public string UserName { get; private set; } = default!;

		public DateTime? From { get; set; }

		public DateTime? To { get; set; }

		public int? TerritoryId { get; set; }

		public void Extend(string userName)
		{
			UserName = userName;
		}
	}
}
