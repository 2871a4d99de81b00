/*
 * Asks for a login secret to be sent to an email, with timezone, locale, currency, return URL and
 * invitation id as optional extras. Location and the mobile flag arrive through Extend, and
 * IsMobile stays false until then.
 */
using Selrerix.GeoIP;

namespace Selrerix.Hunt.Commands.Security;

public class SendLoginSecretRequest : ISelrerixRequest<VoidResponse>
{
    public GeoInformation UserLocation { get; private set; }
    public bool IsMobile { get; private set; }
    public string Email { get; set; }
    public string TimezoneId { get; set; }
    public string LocaleIso2Code { get; set; }
    public string CurrencyIso3Code { get; set; }
    public string ReturnUrl { get; set; }
    public string InvitationId { get; set; }

    public void Extend(GeoInformation userLocation, bool isMobile)
    {
        UserLocation = userLocation;
        IsMobile = isMobile;
    }
}
