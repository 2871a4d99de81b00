/*
 * Keeps a client-side chat that is built from, and then repeatedly merged with, API chat data.
 * Update copies only non-blank incoming fields and merges messages by Id, so a partial payload
 * never erases known values and messages are never removed. Ids 0, -1 and -2 mark chats not yet
 * created on the server, and the static factories build these placeholders with the outfitter,
 * hunt, territory or booking context needed to start one. LastMessage, NewMessagesCount and
 * MatchesFilter are recomputed from Messages on every read.
 */
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Api.Models.Chats;
using ApiChat = Selrerix.Hunt.Api.Models.Chats.Chat;
using ApiChatMessage = Selrerix.Hunt.Api.Models.Chats.ChatMessage;

namespace Selrerix.Hunt.Models;

public class Chat
{
	/// <summary>
	/// IsNew is true for any chat whose Id equals one of these three values, so ids used by
	/// ChatForId should avoid them.
	/// </summary>
	public const int NewChatWithSupportId = 0;
	public const int NewChatWithOutfitterId = -1;
	public const int NewChatWithHunterId = -2;

	/// <summary>
	/// Starts with an empty message list so the derived properties and MergeMessage can use
	/// Messages without null checks; the object initializers in the factories also run this
	/// constructor.
	/// </summary>
	public Chat()
    {
        Messages = new List<ChatMessage>();
    }

    /// <summary>
    /// Id is taken only here, because Update never changes it; chat must be non-null, or reading
    /// chat.Id throws before Update's null check is reached.
    /// </summary>
    public Chat(ApiChat chat) : this()
    {
        Id = chat.Id;
        Update(chat);
    }

    public int Id { get; set; }

    public string Title { get; set; }

    public string QuestionPageUrl { get; set; }

    public int? HuntId { get; set; }

    public int? TerritoryId { get; set; }

    public int? OutfitterId { get; set; }

    public string BookingId { get; set; }

    public ChatParticipant CurrentParticipant { get; set; }

    public ChatParticipant Interlocutor { get; set; }

    public IList<ChatMessage> Messages { get; set; }

    /// <summary>
    /// Picks the newest non-system message by SendTime, whatever the insertion order; null when
    /// there are no messages or only system ones.
    /// </summary>
    public ChatMessage LastMessage => Messages.OrderByDescending(msg => msg.SendTime).FirstOrDefault(msg => !msg.IsSystemMessage);

    public int NewMessagesCount => Messages.Count(msg => msg.IsNew);

    public bool IsNewChatWithSupport => Id == NewChatWithSupportId;

    public bool IsNewChatWithOutfitter => Id == NewChatWithOutfitterId;

    public bool IsNewChatWithHunter => Id == NewChatWithHunterId;

    public bool IsNew => IsNewChatWithSupport || IsNewChatWithOutfitter || IsNewChatWithHunter;

    public bool IsEmpty => Messages.IsEmpty();

    public void Update(ApiChat chat)
    {
        if (chat == null)
	        return;

        if (!string.IsNullOrWhiteSpace(chat.Title))
            Title = chat.Title;

        if (!string.IsNullOrWhiteSpace(chat.QuestionPageUrl))
            QuestionPageUrl = chat.QuestionPageUrl;
        
        if (chat.CurrentParticipant != null)
            CurrentParticipant = chat.CurrentParticipant;

        if (chat.Interlocutor != null)
            Interlocutor = chat.Interlocutor;

        // Each incoming message is merged rather than replacing the list, so messages missing from
        // this payload stay.
        if (chat.Messages?.Any() == true)
	        foreach (var message in chat.Messages)
		        MergeMessage(message);
    }

    /// <summary>
    /// Returns the local instance for the sent message; if the same Id later arrives through
    /// Update, that instance is updated, not duplicated.
    /// </summary>
    public ChatMessage MessageSent(ApiChatMessage message)
    {
	    return MergeMessage(message);
    }

    public void MarkAsViewed()
    {
        foreach (var message in Messages)
	        message.IsNew = false;
    }

    /// <summary>
    /// A blank filter matches every chat. The other checks are lifted over null: a null name, title
    /// or text yields null, and null &gt;= 0 is false, so missing values just don't match. Example:
    /// filter "elk" matches title "Elk hunt" at index 0.
    /// </summary>
    public bool MatchesFilter(string filter)
    {
	    return string.IsNullOrWhiteSpace(filter)
	           || Interlocutor?.Name?.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0
	           || Title?.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0
	           || LastMessage?.Text?.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0;
    }

    /// <summary>
    /// Copies only identifying and context fields; participants and messages are left out, so the
    /// copy starts with an empty message list.
    /// </summary>
    public Chat GetSaveSateCopy()
    {
        return new Chat
            {
                Id = Id,
                Title = Title,
                QuestionPageUrl = QuestionPageUrl,
                HuntId = HuntId,
                TerritoryId = TerritoryId,
                OutfitterId = OutfitterId,
                BookingId = BookingId
            };
    }

    private ChatMessage MergeMessage(ApiChatMessage sourceMessage)
    {
	    // Matching by Id means a second message with the same Id updates the first instead of
	    // being added.
	    var chatMessage = Messages.FirstOrDefault(msg => msg.Id == sourceMessage.Id);
	    if (chatMessage == null)
	    {
		    chatMessage = new ChatMessage(sourceMessage);
		    Messages.Add(chatMessage);
	    }
	    else
		    chatMessage.Update(sourceMessage);

	    return chatMessage;
    }

    public static Chat ChatWithSupport() => new Chat { Id = NewChatWithSupportId, Title = "Contact Trailmark" };
    public static Chat ChatForId(int chatId) => new Chat { Id = chatId };
    public static Chat ChatForId(int chatId, string title) => new Chat { Id = chatId, Title = title };

    public static Chat ChatWithOutfitter(int outfitterId, string title)
    {
        return new Chat { Id = NewChatWithOutfitterId, Title = title, OutfitterId = outfitterId };
    }

    public static Chat ChatWithOutfitterForHunt(int huntId, string title)
    {
        return new Chat { Id = NewChatWithOutfitterId, Title = title, HuntId = huntId };
    }

    public static Chat ChatWithOutfitterForTerritory(int territoryId, string title)
    {
        return new Chat { Id = NewChatWithOutfitterId, Title = title, TerritoryId = territoryId };
    }

    public static Chat ChatWithOutfitterForBooking(string bookingId, string title)
    {
        return new Chat { Id = NewChatWithOutfitterId, Title = title, BookingId = bookingId };
    }
    
    public static Chat ChatWithHunterForBooking(string bookingId, string title)
    {
        return new Chat { Id = NewChatWithHunterId, Title = title, BookingId = bookingId };
    }
}
