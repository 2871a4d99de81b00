/*
 * Messenger message carrying a PushNotification; its setter is private, so only the constructor
 * assigns it.
 */
using Selrerix.Hunt.Models;

using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class PushNotificationOpenEvent : MvxMessage
    {
        public PushNotificationOpenEvent(object sender, PushNotification notification) : base(sender)
        {
            Notification = notification;
        }

        public PushNotification Notification { get; private set; }
    }
}
