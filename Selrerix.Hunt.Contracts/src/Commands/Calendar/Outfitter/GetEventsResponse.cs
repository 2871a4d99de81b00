/*
 * Returns a list of calendar event items. Each item repeats the single-event fields and adds an
 * id, a hunt name and a booking summary: the hunter count, the guest count and the customer.
 */
using Selrerix.Hunt.Dto.Bookings;
using Selrerix.Hunt.Dto.Calendar;
using Selrerix.Hunt.Domain.Calendar;

namespace Selrerix.Hunt.Commands.Calendar.Outfitter;

public sealed class GetEventsResponse : ISelrerixResponse
{
	/// <summary>
	/// This list starts as null through default!, so it stays null until the producer assigns one.
	/// </summary>
	public IList<Item> Events { get; set; } = default!;

	/// <summary>
	/// Unlike GetEventResponse, every optional link and booking detail here is nullable, so an item
	/// may have no hunt or booking data at all.
	/// </summary>
	public sealed class Item
	{
		public int Id { get; set; }

		public DateTime From { get; set; }

		public DateTime To { get; set; }

		public CalendarLockType BlockingType { get; set; }

		public string? Name { get; set; }

		public int TerritoryId { get; set; }

		public int? HuntId { get; set; }

		public string? HuntName { get; set; }
		
		public string? BookingPublicId { get; set; }

		public int? BookingHuntersCount { get; set; }

		public int? BookingGuestsCount { get; set; }

		public BookingHunterDto? BookingCustomer { get; set; }

		public ExternalBookingDetailsDto? ExternalBooking { get; set; }
	}
}
