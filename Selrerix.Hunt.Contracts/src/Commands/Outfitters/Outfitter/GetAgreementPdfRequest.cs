/*
 * Agreement PDF request identified by a user name that only Extend can set.
 */
namespace Selrerix.Hunt.Commands.Outfitters.Outfitter;

public class GetAgreementPdfRequest : ISelrerixRequest<GetAgreementPdfResponse>
{
	public string UserName { get; private set; } = null!;

	public void Extend(string userName)
	{
		UserName = userName;
	}
}
