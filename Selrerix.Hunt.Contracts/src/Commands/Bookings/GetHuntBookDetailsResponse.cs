/*
 * Returns the outfitter, hunt and price details for a prospective booking; UserPrice is optional
 * and may be null.
 */
using Selrerix.Hunt.Dto;
using Selrerix.Hunt.Dto.Bookings;

namespace Selrerix.Hunt.Commands.Bookings;

public sealed class GetHuntBookDetailsResponse:ISelrerixResponse
{
	public PreBookingOutfitterDto Outfitter { get; set; } = default!;

	public BookingHuntDto Hunt { get; set; } = default!;

	public HuntPriceDto Price { get; set; } = default!;

	public HuntPriceDto? UserPrice { get; set; }
}
