using Selrerix.Hunt.Domain.Chats;
using Selrerix.Hunt.Dto.Chats;

namespace Selrerix.Hunt.Commands.Chats.User;

/// <summary>
/// Returns one chat's details: its title, context and context item name, a question page URL,
/// participants, last message, the sender id and an optional interlocutor id.
/// </summary>
public sealed class GetChatResponse : ISelrerixResponse
{
	public int ChatId { get; set; }

	public string ChatTitle { get; set; } = default!;
		
	public ChatContext ChatContext { get; set; }
		
	public string? ChatContextItemName { get; set; }

	public string? ChatQuestionPageUrl { get; set; }

	/// <summary>
	/// This list starts as null through default!, so it stays null until the producer assigns one.
	/// </summary>
	public IList<ChatParticipantDto> ChatParticipants { get; set; } = default!;

	public ChatMessageDto? ChatLastMessage { get; set; }

	public int SenderId { get; set; }

	public int? InterlocutorId { get; set; }
}
