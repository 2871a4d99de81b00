/*
 * Asks for a reset-password token for an email, with a return URL. Extend supplies the location
 * and UsePin, which stays false until then.
 */
using Selrerix.GeoIP;

namespace Selrerix.Hunt.Commands.Security;

public class SendResetPasswordTokenRequest : ISelrerixRequest<VoidResponse>
{
    public GeoInformation UserLocation { get; private set; }
    public bool UsePin { get; private set; }
    public string Email { get; set; }
    public string ReturnUrl { get; set; }

    public void Extend(GeoInformation userLocation, bool usePin)
    {
        UserLocation = userLocation;
        UsePin = usePin;
    }
}
