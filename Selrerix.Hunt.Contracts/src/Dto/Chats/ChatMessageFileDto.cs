/*
 * A file attached to a chat message: name, original URL and thumbnail URL.
 */
namespace Selrerix.Hunt.Dto.Chats
{
    public class ChatMessageFileDto
    {
        public string Name { get; set; }

        public string OriginalUrl { get; set; }

        public string ThumbnailUrl { get; set; }
    }
}
