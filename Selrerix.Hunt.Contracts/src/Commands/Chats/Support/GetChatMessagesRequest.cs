/*
 * Requests a page of a chat's messages. ChatId comes through Extend, while the paging fields come
 * from the caller.
 */
using Selrerix.Hunt.Dto.Chats;

namespace Selrerix.Hunt.Commands.Chats.Support
{
    public class GetChatMessagesRequest : ISelrerixRequest<GetChatMessagesResponse>
    {
        public int ChatId { get; private set; }
        
        /// <summary>
        /// From is nullable. When they are omitted, IncludeFrom defaults to false and PageSize to
        /// zero.
        /// </summary>
        public DateTime? From { get; set; }
        
        public bool IncludeFrom { get; set; }
        
        public int PageSize { get; set; }

        public void Extend(int chatId) => ChatId = chatId;
    }
    
    public class GetChatMessagesResponse : ISelrerixResponse
    {
        public IList<ChatMessageItemDto> Items { get; set; } = null!;
    }
}
