/*
 * Wraps a caller-supplied asynchronous sign-in function and maps the string dictionary it returns
 * onto a typed AppleAuthResult. The function is stored at construction and invoked once per
 * Authenticate call. Nothing here talks to Apple directly; whoever supplies the function must put
 * the six keys read below into its result.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Microsoft.Maui.Authentication;

namespace Selrerix.Mobile.Infrastructure
{
    public class AppleAuthenticator
    {
        private readonly Func<Task<Dictionary<string, string>>> _authTaskFunc;

        public AppleAuthenticator(Func<Task<Dictionary<string, string>>> authTaskFunc)
        {
            _authTaskFunc = authTaskFunc;
        }

        public async Task<AppleAuthResult> Authenticate()
        {
            var authResult = await _authTaskFunc.Invoke();

            // Each field is read with the indexer, so a single absent key throws
            // KeyNotFoundException and aborts the whole mapping rather than leaving that property
            // null.
            var result = new AppleAuthResult
            {
                IdToken = authResult["id_token"],
                AuthorizationCode = authResult["authorization_code"],
                UserId = authResult["user_id"],
                Email = authResult["email"],
                FirstName = authResult["given_name"],
                LastName = authResult["family_name"]
            };

            return result;
        }
    }

    public class AppleAuthResult
    {
        public string IdToken { get; set; }
        public string AuthorizationCode { get; set; }

        public string UserId { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }
}
