/*
 * Messenger message carrying the user's new email as a plain string.
 */
using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class UserEmailUpdatedEvent : MvxMessage
    {
        public UserEmailUpdatedEvent(object sender, string email) 
            : base(sender)
        {
            Email = email;
        }

        public string Email { get; }
    }
}
