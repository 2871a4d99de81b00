/*
 * Obsolete personal info request keyed by a user name that only Extend assigns.
 */
using System;

namespace Selrerix.Hunt.Commands.Outfitters.Outfitter;

[Obsolete("2022-11-09")]
public class GetPersonalInfoRequest : ISelrerixRequest<GetPersonalInfoResponse>
{
	public string UserName { get; private set; } = null!;

	public void Extend(string userName)
	{
		UserName = userName;
	}
}
