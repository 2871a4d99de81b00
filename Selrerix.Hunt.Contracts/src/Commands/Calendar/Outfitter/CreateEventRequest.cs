/*
 * Creates a calendar event spanning From to To with a blocking type. The event can be tied to a
 * territory, a hunt or external booking details, and Extend supplies the user name.
 */
using Selrerix.Hunt.Dto.Calendar;
using Selrerix.Hunt.Domain.Calendar;

namespace Selrerix.Hunt.Commands.Calendar.Outfitter
{
	public sealed class CreateEventRequest : ISelrerixRequest<VoidResponse>
	{
		public string UserName { get; private set; } = default!;

		public string? Name { get; set; }

		public DateTime From { get; set; }

		public DateTime To { get; set; }

		public CalendarLockType BlockingType { get; set; }

		public int? TerritoryId { get; set; }

		public int? HuntId { get; set; }

		public ExternalBookingDetailsDto? ExternalBooking { get; set; }

		public void Extend(string userName)
		{
			UserName = userName;
		}
	}
}
