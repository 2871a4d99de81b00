/*
 * Resets a password from an email, a new password and a token; only the location comes through
 * Extend.
 */
using Selrerix.GeoIP;

namespace Selrerix.Hunt.Commands.Security;

public class ResetPasswordRequest : ISelrerixRequest<VoidResponse>
{
    public GeoInformation UserLocation { get; private set; }
    public string Email { get; set; }
    public string Password { get; set; }
    public string Token { get; set; }

    public void Extend(GeoInformation userLocation)
    {
        UserLocation = userLocation;
    }
}
