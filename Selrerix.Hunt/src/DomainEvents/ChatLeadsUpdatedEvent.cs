/*
 * Messenger message with no payload beyond its sender, signalling that chat leads changed.
 */
using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class ChatLeadsUpdatedEvent : MvxMessage
    {
        public ChatLeadsUpdatedEvent(object sender) : base(sender) { }
    }
}
