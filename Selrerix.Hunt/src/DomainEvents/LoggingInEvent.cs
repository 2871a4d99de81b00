/*
 * Messenger message carrying the email and password passed in as login starts, both stored
 * unchanged.
 */
using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class LoggingInEvent : MvxMessage
    {
        public LoggingInEvent(object sender, string email, string password) 
            : base(sender)
        {
            Email = email;
            Password = password;
        }

        public string Email { get; }
        public string Password { get; }
    }
}
