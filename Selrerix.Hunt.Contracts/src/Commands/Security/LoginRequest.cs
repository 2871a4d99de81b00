/*
 * Logs a user in from email, password, secret and invitation id fields, none of which the type
 * requires. The connection details and the refresh-token choice arrive only through Extend, which
 * has the same signature as on ExternalLoginRequest.
 */
using Selrerix.GeoIP;

namespace Selrerix.Hunt.Commands.Security;

public class LoginRequest : ISelrerixRequest<LoginResponse>
{
    public GeoInformation UserLocation { get; private set; }
    public string IpAddress { get; private set; }
    public string UserAgent { get; private set; }
    public SelrerixAgent SelrerixAgent { get; private set; }
    public bool UseRefreshToken { get; private set; }
    public string Email { get; set; }
    public string Password { get; set; }
    public string Secret { get; set; }
    public string InvitationId { get; set; }

    public void Extend(GeoInformation userLocation, string ipAddress, string userAgent, SelrerixAgent selrerixAgent,
        bool useRefreshToken)
    {
        UserLocation = userLocation;
        IpAddress = ipAddress;
        UserAgent = userAgent;
        SelrerixAgent = selrerixAgent;
        UseRefreshToken = useRefreshToken;
    }
}
