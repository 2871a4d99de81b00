/*
 * Opens a support chat with a first text and optional files, and answers with the ids of the new
 * chat and message. Title, interlocutor email, text and files are set by the caller. User name,
 * location and agent have private setters.
 */
using Selrerix.GeoIP;
using Selrerix.Hunt.Dto.Chats;

namespace Selrerix.Hunt.Commands.Chats.Support
{
    public class CreateChatRequest : ISelrerixRequest<CreateChatResponse>
    {
        public string UserName { get; private set; } = null!;

        public GeoInformation UserLocation { get; private set; } = null!;

        public SelrerixAgent SelrerixAgent { get; private set; }
        
        public string Title { get; set; } = null!;
        
        public string? InterlocutorEmail { get; set; }
        
        public string Text { get; set; } = null!;

        public IList<ChatMessageFileDto>? Files { get; set; }

        /// <summary>
        /// Sets all three private-setter properties in one call. Until it runs, UserName and
        /// UserLocation hold null despite their non-nullable types.
        /// </summary>
        public void Extend(string userName, GeoInformation userLocation, SelrerixAgent selrerixAgent)
        {
            UserName = userName;
            UserLocation = userLocation;
            SelrerixAgent = selrerixAgent;
        }
    }
    
    public class CreateChatResponse : ISelrerixResponse
    {
        public int ChatId { get; set; }
        
        public int MessageId { get; set; }
    }
}
