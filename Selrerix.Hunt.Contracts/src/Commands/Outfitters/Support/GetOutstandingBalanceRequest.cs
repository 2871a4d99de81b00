/*
 * Support-side balance query keyed by an outfitter id from Extend, with an optional BookingId; its
 * response adds CompanyName to OutstandingBalanceDto.
 */
using Selrerix.Hunt.Dto.Outfitters;

namespace Selrerix.Hunt.Commands.Outfitters.Support;

public class GetOutstandingBalanceRequest : ISelrerixRequest<GetOutstandingBalanceResponse>
{
	public int OutfitterId { get; private set; }

	public string? BookingId { get; set; }

	public void Extend(int outfitterId)
	{
		OutfitterId = outfitterId;
	}
}

public class GetOutstandingBalanceResponse : OutstandingBalanceDto, ISelrerixResponse
{
	public string CompanyName { get; set; } = null!;
}
