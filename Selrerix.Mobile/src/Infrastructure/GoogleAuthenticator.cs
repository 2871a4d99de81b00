/*
 * Runs a Google OAuth authorization-code flow. A browser session returns a one-time code on the
 * callback URI, and that code is posted to Google's token endpoint and exchanged for an ID token.
 * The token response is decoded into a flat string dictionary: as JSON when it contains a brace,
 * and as form-encoded text otherwise. Only id_token is taken from that dictionary into the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Maui.Authentication;
using Microsoft.Maui.Graphics;
using Newtonsoft.Json.Linq;

namespace Selrerix.Mobile.Infrastructure
{
    public class GoogleAuthenticator
    {
        readonly Uri _authUri;
        readonly Uri _callbackUri;
        readonly string _clientId;
        const string _authorizeUrl = "https://accounts.google.com/o/oauth2/v2/auth";
        const string _accessTokenUrl = "https://www.googleapis.com/oauth2/v4/token";
        public const string _redirectPath = "/google_login_success";

        public GoogleAuthenticator(string clientId, string redirectUrl, string scope)
        {
            _clientId = clientId;
            // redirectUrl + ":" + "/google_login_success" yields, for example,
            // "com.example.app:/google_login_success", a custom-scheme URI with a single slash.
            _authUri = new Uri($"{_authorizeUrl}?client_id={clientId}&response_type=code" +
                               $"&redirect_uri={redirectUrl + ":" + _redirectPath}&scope={scope}");

            _callbackUri = new Uri($"{redirectUrl + ":" + _redirectPath}");
        }

        public async Task<GoogleAuthResult> Authenticate()
        {
            var result = await WebAuthenticator.AuthenticateAsync(_authUri, _callbackUri);
            // Properties holds the parameters parsed from the callback URL. Only "code" is used
            // here, because response_type=code was requested.
            if (result.Properties.TryGetValue("code", out string code))
            {
                var values = await RequestAccessToken(code);

                if (values == null || values.Count == 0) throw new Exception("Can't receive token values");

                var authResult = ParseTokenValues(values);

                return authResult;
            }
            throw new ArgumentException("Code value was not found");
        }

        async Task<IDictionary<string, string>> RequestAccessToken(string code)
        {

            // redirect_uri must be the same string that was sent in the authorize request, so it
            // is taken from _callbackUri rather than rebuilt.
            var queryValues = new Dictionary<string, string>
            {
                {"grant_type", "authorization_code"},
                {"code", code},
                {"redirect_uri", _callbackUri.AbsoluteUri},
                {"client_id", _clientId},
            };

            var content = new FormUrlEncodedContent(queryValues);

            var client = new HttpClient();

            // The HTTP status is not checked here. A failure is recognised only by an "error" key
            // in the decoded body.
            var response = await client.PostAsync(_accessTokenUrl, content).ConfigureAwait(false);
            var responseText = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            // Any '{' in the text selects the JSON decoder; otherwise the text is split as
            // key=value pairs.
            var data = responseText.Contains("{") ? JsonDecode(responseText) : FormDecode(responseText);
            if (data.ContainsKey("error"))
                throw new Exception("Error authenticating: " + data["error"]);
            return data;
        }

        private static char[] _ampersandChars = new char[] { '&' };

        /// <summary>
        /// Drops one leading '?' or '#' and splits the rest on '&amp;', skipping empty segments.
        /// Keys and values are percent-decoded, but '+' is not turned into a space. A pair without
        /// '=' maps to an empty value, and a repeated key keeps its last value. For example,
        /// "#a=1&amp;b&amp;a=%20" gives a=" " and b="".
        /// </summary>
        public static IDictionary<string, string> FormDecode(string encodedString)
        {
            var dictionary = new Dictionary<string, string>();

            if (encodedString.Length > 0)
            {
                var c = encodedString[0];
                if (c == '?' || c == '#')
                {
                    encodedString = encodedString.Substring(1);
                }
                if (encodedString.Length > 0)
                {
                    var avPairs = encodedString.Split(_ampersandChars, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var avPair in avPairs)
                    {
                        var delimPosition = avPair.IndexOf('=');
                        string key, value;
                        if (delimPosition >= 0)
                        {
                            key = Uri.UnescapeDataString(avPair.Substring(0, delimPosition));
                            value = Uri.UnescapeDataString(avPair.Substring(delimPosition + 1));
                        }
                        else
                        {
                            key = Uri.UnescapeDataString(avPair);
                            value = String.Empty;
                        }
                        dictionary[key] = value;
                    }
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Flattens only the top-level properties of a JSON object. Nested objects and arrays are
        /// skipped because they are not JValue. Non-string scalars are stored via ToString, so 3599
        /// becomes "3599", true becomes "True" and null becomes "". A root that is not an object
        /// leaves childset null, and the loop then throws NullReferenceException.
        /// </summary>
        public static Dictionary<string, string> JsonDecode(string encodedString)
        {
            var dictionary = new Dictionary<string, string>();

            var token = JToken.Parse(encodedString);
            var childset = token as JObject;
            foreach (var child in childset)
            {
                var value = child.Value as JValue;
                if (value == null) continue;

                if (value.Type != JTokenType.String)
                    dictionary[child.Key] = value.ToString();
                else
                    dictionary[child.Key] = (string)value;
            }
            return dictionary;
        }

        /// <summary>
        /// A response without id_token throws KeyNotFoundException from the indexer.
        /// </summary>
        private GoogleAuthResult ParseTokenValues(IDictionary<string, string> values)
        {
            var result = new GoogleAuthResult
            {
                IdToken = values["id_token"],
            };

            return result;
        }
    }

    public class GoogleAuthResult
    {
        public string IdToken { get; set; }
    }
}
