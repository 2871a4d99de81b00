/*
 * Messenger message carrying a GetNotificationsResponse from the user notifications commands,
 * stored unchanged for subscribers.
 */
using Selrerix.Hunt.Commands.Notifications.User;
using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class UserNotificationsUpdatedEvent : MvxMessage
    {
        public UserNotificationsUpdatedEvent(object sender, GetNotificationsResponse notifications) 
            : base(sender)
        {
            Notifications = notifications;
        }

        public GetNotificationsResponse Notifications { get; }
    }
}
