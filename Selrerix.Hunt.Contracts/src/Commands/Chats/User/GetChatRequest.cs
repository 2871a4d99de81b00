/*
 * Requests one chat for a user acting in a role; the chat id, user name and role come only through
 * Extend.
 */
namespace Selrerix.Hunt.Commands.Chats.User;

public sealed class GetChatRequest : ISelrerixRequest<GetChatResponse>
{
	public int ChatId { get; private set; }

	public string UserName { get; private set; } = default!;

	public string ChatRole { get; private set; } = default!;
	
	public void Extend(int chatId, string userName, string chatRole)
	{
		ChatId = chatId;
		UserName = userName;
		ChatRole = chatRole;
	}
}
