/*
 * Request body for signing in with an external provider. Provider and Token are Required; their
 * null! initializers only silence nullable warnings, so both stay null until bound.
 * UseRefreshToken selects which token comes back.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Api.Models.Authentication;

public class ExternalLoginRequest
{
    [Required] public string Provider { get; set; } = null!;

    [Required] public string Token { get; set; } = null!;

    public int TimezoneOffset { get; set; }

    public string FirstName { get; set; }

    public string LastName { get; set; }

    public string Passphrase { get; set; }

    public string ClientId { get; set; }

    /// <summary>
    /// If true - returns refresh token, otherwise returns authorization token
    /// </summary>
    public bool UseRefreshToken { get; set; }
}
