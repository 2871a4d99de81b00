namespace Selrerix.Hunt.Api.Models.Chats;

/// <summary>
/// Сообщение чата.
/// </summary>
public class ChatMessage
{
    /// <summary>
    /// Id.
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// Id чата.
    /// </summary>
    public int ChatId { get; set; }
    
    /// <summary>
    /// Отправитель.
    /// </summary>
    public ChatParticipant Sender { get; set; }

    /// <summary>
    /// Дата отправки.
    /// </summary>
    public DateTime SendTime { get; set; }

    /// <summary>
    /// Текст сообщения.
    /// </summary>
    public string Text { get; set; }
    
    /// <summary>
    /// Запросить поддержку сайта.
    /// </summary>
    public bool SummonSupport { get; set; }

    /// <summary>
    /// Сообщение является новым для текущего пользователя.
    /// </summary>
    public bool IsNew { get; set; }

    /// <summary>
    /// Является ли сообщение - сообщением из системы.
    /// </summary>
    public bool IsSystemMessage { get; set; }
    
    /// <summary>
    /// Вложения к сообщениям.
    /// </summary>
    public IList<ChatFile> Files { get; set; }
}
