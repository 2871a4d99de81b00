/*
 * Client-side chat message built from and updated with API message data. The API constructor fixes
 * Id, then Update overwrites the chat id, send time and flags every time, while Sender, Text and
 * Files change only when the incoming value is present, so a sparse update keeps earlier content.
 */
using Selrerix.Hunt.Api.Models.Chats;
using ApiChatMessage = Selrerix.Hunt.Api.Models.Chats.ChatMessage;

namespace Selrerix.Hunt.Models;

public class ChatMessage
{
    public ChatMessage()
    {
        Files = new List<ChatFile>();
    }

    public ChatMessage(ApiChatMessage message) : this()
    {
        Id = message.Id;
        Update(message);
    }

    public int Id { get; set; }

    public int ChatId { get; set; }

    public ChatParticipant Sender { get; set; }

    public DateTime SendTime { get; set; }

    public string Text { get; set; }

    public bool SummonSupport { get; set; }

    public bool IsNew { get; set; }

    public bool IsSystemMessage { get; set; }

    public IList<ChatFile> Files { get; set; }

    public void Update(ApiChatMessage message)
    {
        if (message == null)
	        return;

        ChatId = message.ChatId;
        
        if (message.Sender != null)
            Sender = message.Sender;

        if (!string.IsNullOrWhiteSpace(message.Text))
            Text = message.Text;

        SendTime = message.SendTime;
        SummonSupport = message.SummonSupport;
        IsNew = message.IsNew;
        IsSystemMessage = message.IsSystemMessage;
        
        // The file list is replaced as a whole, not merged; an empty or null incoming list leaves
        // the current files.
        if (message.Files?.Any() == true)
            Files = message.Files;
    }
}
