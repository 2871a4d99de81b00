namespace Selrerix.Hunt.Api.Models.Chats;

/// <summary>
/// Чат.
/// </summary>
public class Chat
{
    /// <summary>
    /// Id.
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// Название.
    /// </summary>
    public string? Title { get; set; }
    
    /// <summary>
    /// Ссылка на страницу по поводу которого создается чат.
    /// </summary>
    public string QuestionPageUrl { get; set; }

    /// <summary>
    /// Участник чата - текущий пользователь.
    /// </summary>
    public ChatParticipant CurrentParticipant { get; set; }

    /// <summary>
    /// Собеседник.
    /// </summary>
    public ChatParticipant? Interlocutor { get; set; }

    /// <summary>
    /// Все сообщения, отсортированные по дате отправки по убыванию.
    /// </summary>
    public IList<ChatMessage> Messages { set; get; }
}
