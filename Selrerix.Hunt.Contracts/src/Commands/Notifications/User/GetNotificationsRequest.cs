/*
 * Notifications request whose user name and role set are private-set and supplied together by
 * Extend; both are null until it runs.
 */
namespace Selrerix.Hunt.Commands.Notifications.User;

using System.Collections.Generic;

public class GetNotificationsRequest : ISelrerixRequest<GetNotificationsResponse>
{
	public string UserName { get; private set; } = null!;
	public ISet<string> UserRoles { get; private set; } = null!;

	public void Extend(string userName, ISet<string> userRoles)
	{
		UserName = userName;
		UserRoles = userRoles;
	}
}
