/*
 * Messenger message carrying the updated account as a GetAccountResponse from the user security
 * commands.
 */
using Selrerix.Hunt.Commands.Security.User;
using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class UserUpdatedEvent : MvxMessage
    {
        public UserUpdatedEvent(object sender, GetAccountResponse user) 
            : base(sender)
        {
            User = user;
        }

        public GetAccountResponse User { get; }
    }
}
