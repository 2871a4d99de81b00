/*
 * Messenger message carrying the UserRole chosen for a sign-up.
 */
using Selrerix.Hunt.Models;

using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class SignupEvent : MvxMessage
    {
        public SignupEvent(object sender, UserRole role) : base(sender)
        {
            Role = role;
        }

        public UserRole Role { get; }
    }
}
