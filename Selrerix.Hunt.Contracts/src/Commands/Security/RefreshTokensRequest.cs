/*
 * Exchanges an access and refresh token pair for the fields of RefreshTokensResponse. The same
 * connection details as the login requests arrive through Extend, which here takes no
 * refresh-token flag.
 */
using Selrerix.GeoIP;

namespace Selrerix.Hunt.Commands.Security;

public class RefreshTokensRequest : ISelrerixRequest<RefreshTokensResponse>
{
    public GeoInformation UserLocation { get; private set; }
    public string IpAddress { get; private set; }
    public string UserAgent { get; private set; }
    public SelrerixAgent SelrerixAgent { get; private set; }
    public string AccessToken { get; set; }
    public string RefreshToken { get; set; }

    public void Extend(GeoInformation userLocation, string ipAddress, string userAgent, SelrerixAgent selrerixAgent)
    {
        UserLocation = userLocation;
        IpAddress = ipAddress;
        UserAgent = userAgent;
        SelrerixAgent = selrerixAgent;
    }
}
