/*
 * Bundles an auth cookie with JWT tokens built from a login response.
 */
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Commands.Security;

namespace Selrerix.Hunt.Models
{
	public class TokensContainer
	{
		public string AuthCookie { get; set; }

		public JwtTokens JwtTokens { get; set; }

		public bool IsAuthCookieEmpty => AuthCookie.IsEmpty();

		/// <summary>
		/// Valid only with a non-empty cookie and tokens reporting IsRefreshable; null JwtTokens
		/// counts as invalid.
		/// </summary>
		public bool IsValid => !IsAuthCookieEmpty && JwtTokens?.IsRefreshable == true;

		public static TokensContainer FromResponse(string authCookie, LoginResponse response) => new TokensContainer
		{
			AuthCookie = authCookie,
			JwtTokens = JwtTokens.FromResponse(response)
		};
	}
}
