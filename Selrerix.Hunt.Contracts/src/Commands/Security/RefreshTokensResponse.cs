/*
 * Carries the new access and refresh tokens, each with its own expiry time.
 */
using System;

namespace Selrerix.Hunt.Commands.Security;

public class RefreshTokensResponse : ISelrerixResponse
{
    public string AccessToken { get; set; }
    public string RefreshToken { get; set; }
    public DateTime AccessTokenExpiresOn { get; set; }
    public DateTime RefreshTokenExpiresOn { get; set; }
}
