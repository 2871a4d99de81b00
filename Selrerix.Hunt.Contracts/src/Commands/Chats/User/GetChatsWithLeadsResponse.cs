/*
 * Returns chats together with their last lead decision and its optional date; Items starts as an
 * empty list.
 */
using Selrerix.Hunt.Domain.Chats;
using Selrerix.Hunt.Dto.Chats;

namespace Selrerix.Hunt.Commands.Chats.User;

public sealed class GetChatsWithLeadsResponse : ISelrerixResponse
{
	public sealed class ChatDto
	{
		public int ChatId { get; set; }
	
		public string? ChatTitle { get; set; }
		
		public ChatContext ChatContext { get; set; }
		
		public string? ChatContextItemName { get; set; }
		
		public ChatParticipantDto? Interlocutor { get; set; }
		
		public ChatLeadDecision ChatLastLeadDecision { get; set; }
	
		public DateTime? ChatLastLeadDecisionDate { get; set; }
	}
	
	public List<ChatDto> Items { get; set; } = new();

	/// <summary>
	/// This property is marked obsolete, and nothing here derives it from Items, so any value has
	/// to be set separately.
	/// </summary>
	[Obsolete("11-12-2024")]
	public int TotalCount { get; set; } 
}
