/*
 * Payload-free messenger message signalling that subscription data changed.
 */
using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class SubscriptionsDataUpdatedEvent : MvxMessage
    {
        public SubscriptionsDataUpdatedEvent(object sender) : base(sender)
        {
        }
    }
}
