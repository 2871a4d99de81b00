/*
 * Runs a browser-based OAuth implicit flow against Facebook's dialog endpoint and returns the
 * access token carried on the redirect. Both URIs are built once in the constructor from
 * redirectUrl plus the fixed "://authorize" suffix, so redirectUrl supplies only the part before
 * "://".
 */
using System;
using System.Threading.Tasks;
using Microsoft.Maui.Authentication;

namespace Selrerix.Mobile.Infrastructure
{
    public class FacebookAuthenticator
    {
        readonly Uri _authUri;
        readonly Uri _callbackUri;

        public const string _redirectPath = "://authorize";
        private const string AuthorizeUrl = "https://www.facebook.com/dialog/oauth";

        public FacebookAuthenticator(string clientId, string redirectUrl, string scope)
        {
            // Values are inserted without URL escaping, so clientId, the redirect and scope must
            // already be query-safe.
            _authUri = new Uri($"{AuthorizeUrl}?client_id={clientId}&response_type=token" +
                               $"&redirect_uri={redirectUrl+_redirectPath}&scope={scope}");

            _callbackUri = new Uri($"{redirectUrl+_redirectPath}");
        }

        public async Task<FacebookAuthResult> Authenticate()
        {
            var result = await WebAuthenticator.AuthenticateAsync(_authUri, _callbackUri);

            // Only the access token is copied. AuthenticationToken stays null, so IsLimitedAuth is
            // false for every result built here.
            var facebookResult = new FacebookAuthResult { AccessToken = result.AccessToken };

            return facebookResult;
        }
    }

    public class FacebookAuthResult
    {

        public string AccessToken { get; set; }

        public string AuthenticationToken { get; set; }

        public bool IsLimitedAuth => !string.IsNullOrEmpty(AuthenticationToken);
    }
}
