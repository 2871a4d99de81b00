/*
 * Requests a single message in a chat for a user acting in a role; all four identifiers are set
 * only through Extend.
 */
using Selrerix.Hunt.Dto.Chats;

namespace Selrerix.Hunt.Commands.Chats.User;

public sealed class GetChatMessageRequest : ISelrerixRequest<GetChatMessageResponse>
{
	public int ChatId { get; private set; }

	public int MessageId { get; private set; }

	public string UserName { get; private set; } = default!;
	
	public string ChatRole { get; private set; } = default!;

	public void Extend(int chatId, int messageId, string userName, string сhatRole)
	{
		ChatId = chatId;
		MessageId = messageId;
		UserName = userName;
		ChatRole = сhatRole;
	}
}
