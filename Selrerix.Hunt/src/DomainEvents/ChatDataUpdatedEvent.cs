/*
 * Messenger message about changed chat data. Built with only a sender it leaves UpdatedChat null
 * and IsSingleChatUpdated false; built with a Chat it reports that single chat.
 */
using Selrerix.Hunt.Models;

using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class ChatDataUpdatedEvent : MvxMessage
    {
        public ChatDataUpdatedEvent(object sender) : base(sender) { }

        public ChatDataUpdatedEvent(object sender, Chat updatedChat) : base(sender) 
        { 
            UpdatedChat = updatedChat;
        }

        public Chat UpdatedChat { get; }

        public bool IsSingleChatUpdated => UpdatedChat != null;
    }
}
