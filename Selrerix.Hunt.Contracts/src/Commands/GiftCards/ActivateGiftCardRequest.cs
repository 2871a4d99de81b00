/*
 * Activates a gift card by public id, with the caller's location set through Extend and the
 * timezone, locale and currency sent as plain settable values.
 */
using Selrerix.GeoIP;

namespace Selrerix.Hunt.Commands.GiftCards;

public class ActivateGiftCardRequest : ISelrerixRequest<VoidResponse>
{
    public void Extend(string publicId, GeoInformation userLocation)
    {
        PublicId = publicId;
        UserLocation = userLocation;
    }

    public string PublicId { get; private set; }

    public GeoInformation UserLocation { get; private set; }

    public string TimezoneId { get; set; }

    public string LocaleIso2Code { get; set; }

    public string CurrencyIso3Code { get; set; }
}
