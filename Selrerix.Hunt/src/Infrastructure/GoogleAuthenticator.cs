/*
 * Signs a user in with Google through the authorization-code flow: the system browser returns a
 * code to the callback URI, and a form POST to the token endpoint exchanges it for tokens. The
 * callback built once in the constructor is reused as redirect_uri in that exchange. The decoded
 * response map is then copied into a GoogleAuthResult.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Selrerix;
using Selrerix.ExternalTypeExtensions;
using Microsoft.Maui.Authentication;
using Newtonsoft.Json.Linq;

namespace Selrerix.Hunt.Infrastructure
{
	public class GoogleAuthenticator
	{
		private const string _authorizeUrl = "https://accounts.google.com/o/oauth2/v2/auth";
		private const string _accessTokenUrl = "https://www.googleapis.com/oauth2/v4/token";

		public const string _redirectPath = "/google_login_success";
		private static char[] _ampersandChars = new char[] { '&' };

		private readonly Uri _authUri;
		private readonly Uri _callbackUri;
		private readonly string _clientId;

		public GoogleAuthenticator(string clientId, string redirectUrl, string scope)
		{
			_clientId = clientId;
			// response_type=code asks for a one-time code instead of a token; this redirect_uri
			// must equal the one RequestAccessToken sends.
			_authUri = new Uri($"{_authorizeUrl}?client_id={clientId}&response_type=code" +
				$"&redirect_uri={redirectUrl + ":" + _redirectPath}&scope={scope}");

			_callbackUri = new Uri(redirectUrl + ":" + _redirectPath);
		}

		public async Task<GoogleAuthResult> Authenticate()
		{
			var result = await WebAuthenticator.AuthenticateAsync(_authUri, _callbackUri);

			// Without a code there is nothing to exchange, so an ArgumentException is thrown.
			if (result.Properties.TryGetValue("code", out var code))
			{
				var values = await RequestAccessToken(code);

				if (values.IsEmpty())
					throw new Exception("Can't receive token values");

				return ParseTokenValues(values);
			}

			throw new ArgumentException("Code value was not found");
		}

		private async Task<IDictionary<string, string>> RequestAccessToken(string code)
		{
			var queryValues = new Dictionary<string, string>
			{
				{ "grant_type", "authorization_code" },
				{ "code", code },
				{ "redirect_uri", _callbackUri.AbsoluteUri },
				{ "client_id", _clientId }
			};

			var content = new FormUrlEncodedContent(queryValues);

			var client = new HttpClient();
			var response = await client.PostAsync(_accessTokenUrl, content).ConfigureAwait(false);
			var responseString = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
			// A plain brace check picks the decoder: a body like {"access_token":"x"} goes to
			// JsonDecode, anything else is read as a query string.
			var data = responseString.Contains("{") ? JsonDecode(responseString) : FormDecode(responseString);

			// An error key from either format becomes an exception carrying its value.
			if (data.ContainsKey("error"))
				throw new Exception("Error authenticating: " + data["error"]);

			return data;
		}

		/// <summary>
		/// Parses query-string text, dropping one leading ? or #; e.g.
		/// "?a=1&amp;b&amp;&amp;c=x%20y" yields a=1, b empty and c "x y". Empty segments are
		/// skipped and a repeated key keeps its last value.
		/// </summary>
		public static IDictionary<string, string> FormDecode(string encodedString)
		{
			var d = new Dictionary<string, string>();
			if (encodedString.Length > 0)
			{
				var c = encodedString[0];
				if (c == '?' || c == '#')
				{
					encodedString = encodedString.Substring(1);
				}

				if (encodedString.Length > 0)
				{
					var parts = encodedString.Split(_ampersandChars, StringSplitOptions.RemoveEmptyEntries);

					for (var i = 0; i < parts.Length; i++)
					{
						var p = parts[i];
						var iEq = p.IndexOf('=');
						string key, val;
						if (iEq < 0)
						{
							key = Uri.UnescapeDataString(p);
							val = string.Empty;
						}
						else
						{
							key = Uri.UnescapeDataString(p.Substring(0, iEq));
							val = Uri.UnescapeDataString(p.Substring(iEq + 1));
						}

						d[key] = val;
					}
				}
			}

			return d;
		}

		/// <summary>
		/// Keeps only top-level scalar values: strings as they are, numbers and booleans via
		/// ToString; nested objects and arrays are skipped.
		/// </summary>
		public static Dictionary<string, string> JsonDecode(string encodedString)
		{
			var values = new Dictionary<string, string>();

			var obj = JToken.Parse(encodedString) as JObject;

			foreach (var kvp in obj)
			{
				if (kvp.Value is JValue v)
				{
					if (v.Type == JTokenType.String)
						values[kvp.Key] = (string)v;
					else
						values[kvp.Key] = v.ToString();
				}
			}

			return values;
		}

		private GoogleAuthResult ParseTokenValues(IDictionary<string, string> values)
		{
			return new GoogleAuthResult
			{
				TokenType = values.GetValOrDef("token_type"),
				IdToken = values.GetValOrDef("id_token"),
				AccessToken = values.GetValOrDef("access_token")
			};
		}
	}

	public class GoogleAuthResult
	{
		public string TokenType { get; set; }

		public string IdToken { get; set; }

		public string AccessToken { get; set; }
	}
}
