/*
 * Support-side lookup of one chat by an integer id set through Extend. The response gathers the
 * chat's state, participants, last message, creation date, responsibility and tags, plus three
 * nullable fields describing a hunter ban.
 */
using Selrerix.Hunt.Domain.Chats;
using Selrerix.Hunt.Dto.Chats;

namespace Selrerix.Hunt.Commands.Chats.Support
{
    /// <summary>
    /// Shares the names GetChatRequest and GetChatResponse with the Selrerix.Hunt.Commands.Chats
    /// types, so code importing both namespaces must qualify them.
    /// </summary>
    public class GetChatRequest : ISelrerixRequest<GetChatResponse>
    {
        public int ChatId { get; private set; }

        public void Extend(int chatId) => ChatId = chatId;
    }
    
    public class GetChatResponse : ISelrerixResponse
    {
        public int Id { get; set; }
        
        public string? Title { get; set; }
        
        public ChatState State { get; set; }

        public string? ContextItemName { get; set; }
        
        public string? QuestionPageUrl { get; set; }
        
        public bool SupportRequested { get; set; }
        
        /// <summary>
        /// Initialised with null!, so it stays null unless the producer assigns a list.
        /// </summary>
        public IList<ChatParticipantDto> Participants { get; set; } = null!;
        
        public ChatMessageDto? LastMessage { get; set; }
        
        public DateTime CreationDate { get; set; }
        
        public string? ResponsiblePerson { get; set; }
        
        public string? Tags { get; set; }
        
        /// <summary>
        /// These dates are nullable, so a missing value is null rather than a default DateTime.
        /// </summary>
        public DateTime? LastLeadDecisionDate { get; set; }
        
        public DateTime? HunterBanDate { get; set; }
        
        public string? HunterBanReason { get; set; }
        
        public string? HunterBannedBy { get; set; }
    }
}
