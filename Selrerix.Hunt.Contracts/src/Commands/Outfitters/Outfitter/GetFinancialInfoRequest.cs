/*
 * Financial info request keyed by a user name that only Extend sets.
 */
namespace Selrerix.Hunt.Commands.Outfitters.Outfitter;

public class GetFinancialInfoRequest : ISelrerixRequest<GetFinancialInfoResponse>
{
	public string UserName { get; private set; } = null!;

	public void Extend(string userName)
	{
		UserName = userName;
	}
}
