/*
 * Requests one calendar event by id; Extend sets both the event id and the user name.
 */
namespace Selrerix.Hunt.Commands.Calendar.Outfitter
{
	public sealed class GetEventRequest : ISelrerixRequest<GetEventResponse>
	{
		public int EventId { get; private set; }

		public string UserName { get; private set; } = default!;

		public void Extend(int eventId, string userName)
		{
			EventId = eventId;
			UserName = userName;
		}
	}
}
