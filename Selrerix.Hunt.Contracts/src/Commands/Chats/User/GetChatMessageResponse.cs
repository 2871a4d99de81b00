/*
 * Returns one message, reusing the chat message shape with no additions.
 */
using Selrerix.Hunt.Dto.Chats;

namespace Selrerix.Hunt.Commands.Chats.User
{
	public sealed class GetChatMessageResponse : ChatMessageDto, ISelrerixResponse
	{
	}
}
