/*
 * Returned by both login requests: access and refresh tokens with separate expiry times, plus the
 * user's email and role names.
 */
using System;
using System.Collections.Generic;

namespace Selrerix.Hunt.Commands.Security;

public class LoginResponse : ISelrerixResponse
{
    public string Token { get; set; }
    public string RefreshToken { get; set; }

    public DateTime AccessTokenExpiresOn { get; set; }
    public DateTime RefreshTokenExpiresOn { get; set; }
    public string Email { get; set; }
    public IList<string> Roles { get; set; }
}
