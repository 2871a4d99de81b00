/*
 * Agreement status request keyed by a user name that is assigned only through Extend.
 */
namespace Selrerix.Hunt.Commands.Outfitters.Outfitter;

public class GetAgreementStatusRequest : ISelrerixRequest<GetAgreementStatusResponse>
{
	public string UserName { get; private set; } = null!;

	public void Extend(string userName)
	{
		UserName = userName;
	}
}
