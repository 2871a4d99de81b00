/*
 * Only BookingId is serialized to JSON, while Key and BookingPriceUsd carry JsonIgnore and stay
 * out of the output.
 */
using System.Text.Json.Serialization;

namespace Selrerix.Hunt.Commands.Bookings;

public sealed class CreateBookingResponse:ISelrerixResponse
{
	public string BookingId { get; set; } = default!;

	[JsonIgnore]
	public string Key { get; set; } = default!;
	
	[JsonIgnore]
	public decimal BookingPriceUsd { get; set; }
}
