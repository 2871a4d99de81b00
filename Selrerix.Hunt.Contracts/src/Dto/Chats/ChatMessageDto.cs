/*
 * A chat message plus the full sender participant, alongside the inherited SenderId.
 */
using Selrerix.Hunt.Domain.Chats;

namespace Selrerix.Hunt.Dto.Chats
{
    public class ChatMessageDto : ChatMessageItemDto
    {
        public ChatParticipantDto Sender { get; set; }
    }
}
