/*
 * Payload-free messenger message; subscribers learn only that a feedback request was raised and by
 * which sender.
 */
using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class FeedbackRequestEvent : MvxMessage
    {
        public FeedbackRequestEvent(object sender) : base(sender)
        {
        }
    }
}
