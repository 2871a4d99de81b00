/*
 * Payload-free messenger message that tells subscribers only which sender raised the logout.
 */
using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class LoggedOutEvent : MvxMessage
    {
        public LoggedOutEvent(object sender) : base(sender)
        {
        }
    }
}
