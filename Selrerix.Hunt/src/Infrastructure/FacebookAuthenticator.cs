/*
 * Runs a Facebook OAuth login in the system browser using the implicit token flow and wraps the
 * returned access token. The constructor builds the authorize URL and the callback URI from the
 * same redirectUrl plus _redirectPath, so they always agree.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Maui.Authentication;

namespace Selrerix.Hunt.Infrastructure
{
	public class FacebookAuthenticator
	{
		public const string _redirectPath = "://authorize";

		private readonly Uri _authUri;
		private readonly Uri _callbackUri;

		private const string AuthorizeUrl = "https://www.facebook.com/dialog/oauth";

		public FacebookAuthenticator(string clientId, string scope, string redirectUrl)
		{
			// response_type=token makes Facebook put the token straight into the redirect, so no
			// exchange step follows; values are inserted unescaped.
			_authUri = new Uri($"{AuthorizeUrl}?client_id={clientId}&response_type=token" +
				$"&redirect_uri={redirectUrl + _redirectPath}&scope={scope}");

			_callbackUri = new Uri(redirectUrl + _redirectPath);
		}

		public async Task<FacebookAuthResult> Authenticate()
		{
			var result = await WebAuthenticator.AuthenticateAsync(_authUri, _callbackUri);

			return new FacebookAuthResult
			{
				AccessToken = result.AccessToken
			};
		}
	}

	public class FacebookAuthResult
	{
		public string AccessToken { get; set; }
	}
}
