/*
 * Builds a display name: first and last name joined by a space, or the company name when both
 * names are empty.
 */
using Selrerix;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Api.Models.Authentication;
using Selrerix.Hunt.Commands.Security.User;

namespace Selrerix.Hunt.Infrastructure
{
	public static class UserExtensions
	{
		public static string GetUserFullName(this GetAccountResponse user)
		{
			return user.FirstName.IsEmpty() && user.LastName.IsEmpty()
				? user.CompanyName
				: user.FirstName + " " + user.LastName;
		}
	}
}
