/*
 * User notification: text, type, severity and a details URL.
 */
using Selrerix.Hunt.Domain.Notifications;

namespace Selrerix.Hunt.Dto.Notifications
{
    public class NotificationDto
    {
        public string Text { get; set; }

        public NotificationType Type { get; set; }

        public NotificationSeverity Severity { get; set; }

        public string DetailsUrl { get; set; }
    }
}
