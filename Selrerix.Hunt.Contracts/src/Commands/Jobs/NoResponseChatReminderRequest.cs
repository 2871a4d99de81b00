/*
 * Void-response request whose ChatId has a private setter, so it can only be given through the
 * constructor.
 */
namespace Selrerix.Hunt.Commands.Jobs;

public class NoResponseChatReminderRequest : ISelrerixRequest<VoidResponse>
{
    public int ChatId { get; private set; }

    public NoResponseChatReminderRequest(int chatId)
    {
        this.ChatId = chatId;
    }
}
