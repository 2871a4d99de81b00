/*
 * Messenger message giving the int id of a chat that was opened.
 */
using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class ChatOpenedEvent : MvxMessage
    {
        public ChatOpenedEvent(object sender, int chatId) : base(sender)
        {
            ChatId = chatId;
        }

        public int ChatId { get; }
    }
}
