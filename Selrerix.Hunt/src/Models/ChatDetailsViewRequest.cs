/*
 * Navigation parameters for opening a chat, optionally with the keyboard shown; the parameterless
 * constructor leaves Chat null.
 */
namespace Selrerix.Hunt.Models;

public class ChatDetailsViewRequest
{
    public ChatDetailsViewRequest()
    {
    }

    public ChatDetailsViewRequest(Chat chat, bool showKeyboard = false)
    {
        Chat = chat;
        ShowKeyboard = showKeyboard;
    }

    public Chat Chat { get; set; }

    public bool ShowKeyboard { get; set; }
}
