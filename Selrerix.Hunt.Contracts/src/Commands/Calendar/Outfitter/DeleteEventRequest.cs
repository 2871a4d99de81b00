/*
 * Names an event to delete. Unlike the other calendar requests, this one fixes both values in its
 * constructor rather than in Extend.
 */
namespace Selrerix.Hunt.Commands.Calendar.Outfitter
{
	public class DeleteEventRequest : ISelrerixRequest<VoidResponse>
	{
		public int EventId { get; private set; }

		public string UserName { get; private set; } = default!;

		public DeleteEventRequest(
			int eventId,
			string userName)
		{
			EventId = eventId;
			UserName = userName;
		}
	}
}
