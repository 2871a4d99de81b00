/*
 * Personal info request keyed by a user name that is set only through Extend.
 */
namespace Selrerix.Hunt.Commands.Outfitters.Outfitter;

public class GetPersonalInfoV2Request : ISelrerixRequest<GetPersonalInfoV2Response>
{
	public string UserName { get; private set; } = null!;

	public void Extend(string userName)
	{
		UserName = userName;
	}
}
