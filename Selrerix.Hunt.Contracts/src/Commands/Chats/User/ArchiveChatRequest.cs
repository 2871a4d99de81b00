/*
 * Sets or clears a chat's archived flag for a user acting in a role; every value, including the
 * flag itself, comes through Extend.
 */
namespace Selrerix.Hunt.Commands.Chats.User;

public sealed class ArchiveChatRequest : ISelrerixRequest<VoidResponse>
{
	public int ChatId { get; private set; }

	public bool IsArchived { get; private set; }

	public string UserName { get; private set; } = default!;
	
	public string ChatRole { get; private set; } = default!;

	public void Extend(int chatId, bool isArchived, string userName, string chatRole)
	{
		ChatId = chatId;
		IsArchived = isArchived;
		UserName = userName;
		ChatRole = chatRole;
	}
}
