/*
 * Outstanding balance query by a user name set through Extend, with an optional BookingId string.
 * A same-named pair in the Support namespace is keyed by outfitter id instead.
 */
using Selrerix.Hunt.Dto.Outfitters;

namespace Selrerix.Hunt.Commands.Outfitters.Outfitter;

public class GetOutstandingBalanceRequest : ISelrerixRequest<GetOutstandingBalanceResponse>
{
	public string UserName { get; private set; } = null!;

	public string? BookingId { get; set; }

	public void Extend(string userName)
	{
		UserName = userName;
	}
}

public class GetOutstandingBalanceResponse : OutstandingBalanceDto, ISelrerixResponse
{
}
