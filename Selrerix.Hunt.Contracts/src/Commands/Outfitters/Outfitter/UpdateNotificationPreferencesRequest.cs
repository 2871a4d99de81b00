/*
 * Sets the four booking and calendar email and push flags; the Permanent flags of the preferences
 * response have no counterpart here. Extend stores userId as UserName.
 */
namespace Selrerix.Hunt.Commands.Outfitters.Outfitter;

public class UpdateNotificationPreferencesRequest : ISelrerixRequest<VoidResponse>
{
	public string UserName { get; private set; } = null!;

	public bool BookingEmails { get; set; }
	public bool BookingPushNotifications { get; set; }
    public bool CalendarEmails { get; set; }
    public bool CalendarPushNotifications { get; set; }

    public void Extend(string userId)
	{
		UserName = userId;
	}
}
