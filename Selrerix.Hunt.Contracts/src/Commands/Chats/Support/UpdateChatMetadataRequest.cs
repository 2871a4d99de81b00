/*
 * Sets a chat's state and tags; the chat id is set only through Extend.
 */
using Selrerix.Hunt.Domain.Chats;

namespace Selrerix.Hunt.Commands.Chats.Support;

public sealed class UpdateChatMetadataRequest:ISelrerixRequest<VoidResponse>
{
	public int ChatId { get; private set; }
	
	public ChatState State { get; set; }
	
	public string? Tags { get; set; }
		
	public void Extend(int chatId)
	{
		this.ChatId=chatId;
	}
}
