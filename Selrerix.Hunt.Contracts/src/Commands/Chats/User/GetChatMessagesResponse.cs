/*
 * Returns a list of message items, which stays null until a producer assigns it.
 */
using System.Collections.Generic;
using Selrerix.Hunt.Dto.Chats;

namespace Selrerix.Hunt.Commands.Chats.User;

public sealed class GetChatMessagesResponse : ISelrerixResponse
{
	public IList<ChatMessageItemDto> Items { get; set; } = default!;
}
