/*
 * Messenger message carrying a sent ChatMessage together with the Chat it belongs to, both stored
 * as given.
 */
using Selrerix.Hunt.Models;

using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class ChatMessageSentEvent : MvxMessage
    {
        public ChatMessageSentEvent(object sender, Chat chat, ChatMessage message) : base(sender)
        {
            Chat = chat;
            Message = message;
        }

        public Chat Chat { get; }
        public ChatMessage Message { get; }
    }
}
