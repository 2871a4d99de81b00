/*
 * Messenger message carrying a received PushNotification in a get-only property set by the
 * constructor.
 */
using Selrerix.Hunt.Models;

using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class PushNotificationReceivedEvent : MvxMessage
    {
        public PushNotificationReceivedEvent(object sender, PushNotification notification) : base(sender)
        {
            Notification = notification;
        }

        public PushNotification Notification { get; }
    }
}
