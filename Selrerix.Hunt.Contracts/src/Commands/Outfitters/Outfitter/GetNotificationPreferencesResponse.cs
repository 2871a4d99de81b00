/*
 * Four notification channels (booking and calendar, each by email and by push), each paired with a
 * Permanent flag, so this response returns two values per channel.
 */
namespace Selrerix.Hunt.Commands.Outfitters.Outfitter;

public class GetNotificationPreferencesResponse : ISelrerixResponse
{
	public bool BookingEmails { get; set; }
	public bool BookingEmailsPermanent { get; set; }
	public bool BookingPushNotifications { get; set; }
	public bool BookingPushNotificationsPermanent { get; set; }
    public bool CalendarEmails { get; set; }
	public bool CalendarEmailsPermanent { get; set; }
    public bool CalendarPushNotifications { get; set; }
	public bool CalendarPushNotificationsPermanent { get; set; }
}
