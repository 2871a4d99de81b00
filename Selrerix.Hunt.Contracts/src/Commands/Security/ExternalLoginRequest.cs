/*
 * Logs a user in with a token from an external provider and returns the same response type as the
 * email login. Fields from the request body have public setters. Location, IP address, user agent,
 * agent value and the refresh-token choice can only be assigned through Extend.
 */
using Selrerix.GeoIP;

namespace Selrerix.Hunt.Commands.Security;

public class ExternalLoginRequest : ISelrerixRequest<LoginResponse>
{
    public GeoInformation UserLocation { get; private set; }
    public string IpAddress { get; private set; }
    public string UserAgent { get; private set; }
    public SelrerixAgent SelrerixAgent { get; private set; }
    public bool UseRefreshToken { get; private set; }
    public string Provider { get; set; }
    public string Token { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string Passphrase { get; set; }
    public string ClientId { get; set; }
    public string TimezoneId { get; set; }
    public string LocaleIso2Code { get; set; }
    public string CurrencyIso3Code { get; set; }
    public string InvitationId { get; set; }

    /// <summary>
    /// Until this runs, UseRefreshToken stays false and the connection details stay at their
    /// defaults.
    /// </summary>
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
