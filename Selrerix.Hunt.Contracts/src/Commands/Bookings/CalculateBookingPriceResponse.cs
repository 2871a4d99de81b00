/*
 * Returns the general price and, separately, a price for the user, which may be null.
 */
using Selrerix.Hunt.Dto;

namespace Selrerix.Hunt.Commands.Bookings;

public sealed class CalculateBookingPriceResponse : ISelrerixResponse
{
	public HuntPriceDto Price { get; set; } = default!;

	public HuntPriceDto? UserPrice { get; set; } = default!;
}
