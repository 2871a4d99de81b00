/*
 * Push payload for the calendar group with no extra data.
 */
namespace Selrerix.Hunt.Domain.PushNotifications;

public class CalendarPayload : PayloadBase
{
    public CalendarPayload() : base(PushNotificationGroup.Calendar)
    {
    }
}
