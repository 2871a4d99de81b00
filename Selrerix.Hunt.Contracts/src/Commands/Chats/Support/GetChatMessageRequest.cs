/*
 * Fetches one message of a chat by chat id and message id, both set only through Extend. The
 * response is a ChatMessageDto marked as ISelrerixResponse.
 */
using Selrerix.Hunt.Dto.Chats;

namespace Selrerix.Hunt.Commands.Chats.Support
{
    public class GetChatMessageRequest : ISelrerixRequest<GetChatMessageResponse>
    {
        public int ChatId { get; private set; }
        
        public int MessageId { get; private set; }

        public void Extend(int chatId, int messageId)
        {
            ChatId = chatId;
            MessageId = messageId;
        }
    }
    
    public class GetChatMessageResponse : ChatMessageDto, ISelrerixResponse
    {
    }
}
