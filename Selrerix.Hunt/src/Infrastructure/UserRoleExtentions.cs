/*
 * Checks roles by exact, case-sensitive name match in a string array; a null user, a null role
 * array or a missing role all give false.
 */
using System.Linq;
using Selrerix.Hunt.Api.Models.Authentication;

namespace Selrerix.Hunt.Infrastructure
{
	public static class UserRoleExtentions
	{
		public static bool IsOutfitter(this UserDetails user) => user?.Roles?.ContainsOutfitterRole() == true;

		public static bool IsHunter(this UserDetails user) => user?.Roles?.ContainsHunterRole() == true;

		public static bool ContainsOutfitterRole(this string[] roles) => roles?.Contains("Outfitter") == true;

		public static bool ContainsHunterRole(this string[] roles) => roles?.Contains("Hunter") == true;
	}
}
