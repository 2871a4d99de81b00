/*
 * Messenger message carrying the email, password and role names from a login, plus an optional
 * SocialPlatform. All values are stored unchanged in get-only properties, and SocialPlatform stays
 * nullable.
 */
using Selrerix.Mobile.Infrastructure;

using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class LoggedInEvent : MvxMessage
    {
        public LoggedInEvent(object sender, string email, string password, string[] roles, SocialPlatform? socialPlatform) 
            : base(sender)
        {
            Email = email;
            Password = password;
            Roles = roles;
            SocialPlatform = socialPlatform;
        }

        public string Email { get; }
        public string Password { get; }
        public string[] Roles { get; }
        public SocialPlatform? SocialPlatform { get; }
    }
}
