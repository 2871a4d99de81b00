/*
 * Updates a calendar event with the same editable fields used at creation; the client sends the
 * new values.
 */
using Selrerix.Hunt.Dto.Calendar;
using Selrerix.Hunt.Domain.Calendar;

namespace Selrerix.Hunt.Commands.Calendar.Outfitter
{
	public sealed class UpdateEventRequest : ISelrerixRequest<VoidResponse>
	{
		public int EventId { get; private set; }

		public string UserName { get; private set; } = default!;

		public string? Name { get; set; }

		public DateTime From { get; set; }

		public DateTime To { get; set; }

		public CalendarLockType BlockingType { get; set; }

		public int? TerritoryId { get; set; }

		public int? HuntId { get; set; }

		public ExternalBookingDetailsDto? ExternalBooking { get; set; }

		/// <summary>
		/// EventId and UserName have private setters, so this is the only place they are set; until
		/// it runs, EventId is 0 and UserName is null.
		/// </summary>
		public void Extend(int eventId, string userName)
		{
			EventId = eventId;
			UserName = userName;
		}
	}
}
