/*
 * Looks up a chat for a user in a role by a booking, outfitter, territory or hunt, each of them
 * optional; Extend sets the user and the role.
 */
namespace Selrerix.Hunt.Commands.Chats.User;

public sealed class FindChatRequest : ISelrerixRequest<FindChatResponse>
{
	public string UserName { get; private set; } = default!;

	public string ChatRole { get; private set; } = default!;

	public string? BookingId { get; set; }

	public int? OutfitterId { get; set; }

	public int? TerritoryId { get; set; }

	public int? HuntId { get; set; }

	public void Extend(string userName, string chatRole)
	{
		UserName = userName;
		ChatRole = chatRole;
	}
}
