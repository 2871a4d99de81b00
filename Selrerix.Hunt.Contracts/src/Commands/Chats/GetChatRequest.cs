/*
 * Looks up a chat by a public Guid that Extend fills in. The response holds the chat's title, its
 * ChatContext and an optional outfitter company name.
 */
using Selrerix.Hunt.Domain.Chats;

namespace Selrerix.Hunt.Commands.Chats
{
    public class GetChatRequest : ISelrerixRequest<GetChatResponse>
    {
        public Guid PublicId { get; private set; }

        public void Extend(Guid publicId) => PublicId = publicId;
    }
    
    public class GetChatResponse : ISelrerixResponse
    {
        public string? Title { get; set; }
        
        public ChatContext Context { get; set; }
        
        public string? OutfitterCompanyName { get; set; }
    }
}
