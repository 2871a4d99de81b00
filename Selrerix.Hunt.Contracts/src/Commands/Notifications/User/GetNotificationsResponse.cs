/*
 * Notification list plus a count of unread chat messages; the list has no initializer and may be
 * null.
 */
using System.Collections.Generic;
using Selrerix.Hunt.Dto.Notifications;

namespace Selrerix.Hunt.Commands.Notifications.User;

public class GetNotificationsResponse : ISelrerixResponse
{
    public IList<NotificationDto> Notifications { get; set; }
    public int UnreadChatMessages { get; set; }
}
