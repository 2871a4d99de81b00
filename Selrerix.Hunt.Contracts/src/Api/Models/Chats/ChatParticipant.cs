namespace Selrerix.Hunt.Api.Models.Chats;

/// <summary>
/// Участник чата.
/// </summary>
public class ChatParticipant
{
    /// <summary>
    /// Id.
    /// </summary>
    public int Id { get; set; }
    
    /// <summary>
    /// Имя.
    /// </summary>
    public string Name { get; set; }
    
    /// <summary>
    /// Ссылка на фотографию.
    /// </summary>
    public string? PhotoUrl { get; set; }
    
    /// <summary>
    /// Роль в чате.
    /// </summary>
    public string Role { get; set; }
}
