/*
 * Messenger message carrying a FeedbackAnswer, stored as given and read-only afterwards.
 */
using Selrerix.Hunt.Models;

using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class FeedbackAnsweredEvent : MvxMessage
    {
        public FeedbackAnsweredEvent(object sender, FeedbackAnswer answer) 
            : base(sender)
        {
            Answer = answer;
        }

        public FeedbackAnswer Answer { get; }
    }
}
