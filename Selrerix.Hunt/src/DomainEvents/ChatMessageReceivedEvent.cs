/*
 * Messenger message carrying the Chat in which a message was received, stored as given.
 */
using Selrerix.Hunt.Models;

using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class ChatMessageReceivedEvent : MvxMessage
    {
        public ChatMessageReceivedEvent(object sender, Chat chat) : base(sender)
        {
            Chat = chat;
        }

        public Chat Chat { get; }
    }
}
