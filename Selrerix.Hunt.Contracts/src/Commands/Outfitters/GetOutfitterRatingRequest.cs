/*
 * Rating lookup whose outfitter id, optional user name and role set are all supplied through
 * Extend. Only BypassCache is settable from outside, and it is nullable so it can be left
 * unspecified.
 */
using System.Collections.Generic;

namespace Selrerix.Hunt.Commands.Outfitters;

public class GetOutfitterRatingRequest : ISelrerixRequest<GetOutfitterRatingResponse>
{
	public int OutfitterId { get; private set; }
	public string? OptionalUserName { get; private set; }
	public ISet<string> UserRoles { get; private set; } = null!;

	public bool? BypassCache { get; set; }

	public void Extend(int id, string? optionalUserName, ISet<string> userRoles)
	{
		OutfitterId = id;
		OptionalUserName = optionalUserName;
		UserRoles = userRoles;
	}
}
