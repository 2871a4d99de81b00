/*
 * Holds an access/refresh token pair with their expiry times and answers whether each is present,
 * expired or refreshable. The two FromResponse factories map login and refresh responses, whose
 * access token fields are named differently, into the same shape.
 */
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Commands.Security;

namespace Selrerix.Hunt.Models;

public class JwtTokens
{
    public string AccessToken { get; set; }

    public string RefreshToken { get; set; }

    public DateTime AccessTokenExpiresOn { get; set; }

    public DateTime RefreshTokenExpiresOn { get; set; }

    public bool IsAccessTokenEmpty => AccessToken.IsEmpty();

    public bool IsRefreshTokenEmpty => RefreshToken.IsEmpty();

    /// <summary>
    /// Converting to UTC first keeps the comparison right for both UTC and local stored times;
    /// ToUniversalTime treats a time of unspecified kind as local.
    /// </summary>
    public bool IsAccessTokenExpired => AccessTokenExpiresOn.ToUniversalTime() <= DateTime.UtcNow;

    public bool IsRefreshTokenExpired => RefreshTokenExpiresOn.ToUniversalTime() <= DateTime.UtcNow;

    /// <summary>
    /// Access token expiry is not checked: an expired access token with a live, non-empty refresh
    /// token is exactly the refreshable case.
    /// </summary>
    public bool IsRefreshable
        => !IsAccessTokenEmpty && !IsRefreshTokenEmpty && !IsRefreshTokenExpired;

    public static JwtTokens FromResponse(LoginResponse response) => new JwtTokens
        {
            AccessToken = response.Token,
            RefreshToken = response.RefreshToken,
            AccessTokenExpiresOn = response.AccessTokenExpiresOn,
            RefreshTokenExpiresOn = response.RefreshTokenExpiresOn
        };

    public static JwtTokens FromResponse(RefreshTokensResponse response) => new JwtTokens
        {
            AccessToken = response.AccessToken,
            RefreshToken = response.RefreshToken,
            AccessTokenExpiresOn = response.AccessTokenExpiresOn,
            RefreshTokenExpiresOn = response.RefreshTokenExpiresOn
        };
}
