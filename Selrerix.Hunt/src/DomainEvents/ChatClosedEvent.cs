/*
 * Messenger message giving the int id of a chat that was closed.
 */
using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class ChatClosedEvent : MvxMessage
    {
        public ChatClosedEvent(object sender, int chatId) : base(sender)
        {
            ChatId = chatId;
        }

        public int ChatId { get; }
    }
}
