/*
 * Push payload tagged with the CLR group that carries a notification Guid, with the display name
 * chatLeadsNotificationId.
 */
using System.ComponentModel;

namespace Selrerix.Hunt.Domain.PushNotifications;

public class ChatLeadsPayload : PayloadBase
{
    [DisplayName("chatLeadsNotificationId")] public Guid ChatLeadsNotificationId { get; set; }

    public ChatLeadsPayload(Guid chatLeadsNotificationId) : base(PushNotificationGroup.CLR)
    {
        ChatLeadsNotificationId = chatLeadsNotificationId;
    }
}
