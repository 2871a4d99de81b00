/*
 * Push payload for the subscription group that carries an integer id, tagged with the display name
 * subscriptionId.
 */
using System.ComponentModel;

namespace Selrerix.Hunt.Domain.PushNotifications;

public class SubscriptionPayload : PayloadBase
{
    [DisplayName("subscriptionId")] public int SubscriptionId { get; set; }

    public SubscriptionPayload(int subscriptionId) : base(PushNotificationGroup.Subscription)
    {
        SubscriptionId = subscriptionId;
    }
}
