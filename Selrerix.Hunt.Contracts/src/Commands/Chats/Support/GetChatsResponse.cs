/*
 * Returns a page of chat summaries for support. Each summary has a state, a support-requested
 * flag, the last message time, tags, a responsible person and the participants.
 */
using System.Collections.Generic;
using Selrerix.Hunt.Domain.Chats;
using Selrerix.Hunt.Dto.Chats;

namespace Selrerix.Hunt.Commands.Chats.Support;

public sealed class GetChatsResponse:PagedResponse<GetChatsResponse.ChatDto>,ISelrerixResponse
{
	public sealed class ChatDto
	{
		public int Id { get; set; }
	
		public string? Title { get; set; }
		
		public ChatState State { get; set; }
		
		public bool SupportRequested { get; set; }
	
		public DateTime LastMessageCreationDate { get; set; }
		
		public string? Tags { get; set; }
		
		public string? ResponsiblePerson { get; set; }
	
		/// <summary>
		/// Participants starts as an empty list, so it is null only if a producer assigns null.
		/// </summary>
		public IList<ChatParticipantDto> Participants { get; set; } = new List<ChatParticipantDto>();
	}
}
