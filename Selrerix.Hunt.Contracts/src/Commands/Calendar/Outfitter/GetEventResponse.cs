/*
 * Returns one calendar event: its time span, blocking type, name and territory, plus optional
 * links to a hunt, a booking public id or external booking details. TerritoryId is non-nullable
 * here, though the create and update requests leave it optional.
 */
using Selrerix.Hunt.Dto.Calendar;
using Selrerix.Hunt.Domain.Calendar;

namespace Selrerix.Hunt.Commands.Calendar.Outfitter
{
	public sealed class GetEventResponse : ISelrerixResponse
	{
		public DateTime From { get; set; }

		public DateTime To { get; set; }

		public CalendarLockType BlockingType { get; set; }

		public string? Name { get; set; }

		public int TerritoryId { get; set; }

		public int? HuntId { get; set; }

		public string? BookingPublicId { get; set; }

		public ExternalBookingDetailsDto? ExternalBooking { get; set; }
	}
}
