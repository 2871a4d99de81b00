/*
 * Returns a page of chat summaries for a user. Each summary has a title, context, last message,
 * unread count and interlocutor.
 */
using Selrerix.Hunt.Domain.Chats;
using Selrerix.Hunt.Dto.Chats;

namespace Selrerix.Hunt.Commands.Chats.User;

public sealed class GetChatsResponse:PagedResponse<GetChatsResponse.ChatDto>,ISelrerixResponse
{
	public sealed class ChatDto
	{
		public int ChatId { get; set; }
	
		public string? ChatTitle { get; set; }
		
		public ChatContext ChatContext { get; set; }
		
		public string? ChatContextItemName { get; set; }
		
		public ChatMessageDto? ChatLastMessage { get; set; }

		/// <summary>
		/// This count is a plain int, so it is 0 unless the producer sets it.
		/// </summary>
		public int UnreadMessagesCount { get; set; }

		public ChatParticipantDto? Interlocutor { get; set; }
	}
}
