/*
 * Preferences lookup in which Extend's parameter is named userId but is stored as UserName.
 */
namespace Selrerix.Hunt.Commands.Outfitters.Outfitter;

public class GetNotificationPreferencesRequest : ISelrerixRequest<GetNotificationPreferencesResponse>
{
	public string UserName { get; private set; } = null!;

	public void Extend(string userId)
	{
		UserName = userId;
	}
}
