using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Api.Models.Chats;

/// <summary>
/// Новое сообщение чата.
/// </summary>
public class ChatNewMessage
{
    /// <summary>
    /// The parameterless constructor lets the model binder and JSON deserialisation create an
    /// instance.
    /// </summary>
    public ChatNewMessage()
    {
    }

    public ChatNewMessage(string text)
    {
        // Text is still checked by the Required attribute during validation, even when it is set
        // through this constructor.
        this.Text = text;
    }

    /// <summary>
    /// Текст сообщения.
    /// </summary>
    [Required]
    public string Text { get; set; }
    
    /// <summary>
    /// Запросить поддержку сайта.
    /// </summary>
    public bool RequestSupportHelp { get; set; }

    /// <summary>
    /// Файлы, прикрепленные к сообщению.
    /// </summary>
    public IList<ChatFile>? Files { get; set; }
}
