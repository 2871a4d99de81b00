/*
 * Carries what a new subscription needs: a search filter plus an email, a first name, a timezone
 * id and currency and locale codes. The user name and location are attached afterwards through
 * Extend.
 */
using Selrerix.GeoIP;
using Selrerix.Hunt.Dto.SearchFilters;
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Commands.Subscriptions.Hunter
{
  public class CreateSubscriptionRequest : ISelrerixRequest<VoidResponse>
  {
    /// <summary>
    /// This is the only way outside code can set OptionalUserName and UserLocation, because their
    /// setters are private. Until it runs, both stay null.
    /// </summary>
    public void Extend(string optionalUserName, GeoInformation userLocation)
    {
      OptionalUserName = optionalUserName;
      UserLocation = userLocation;
    }

    public string OptionalUserName { get; private set; }
    public GeoInformation UserLocation { get; private set; }

    public string UserPublicId { get; set; }
    public SearchFilterDto SearchFilter { get; set; }
    public string Email { get; set; }
    public string FirstName { get; set; }
    public string TimezoneId { get; set; }
    /// <summary>
    /// These are ISO codes of three and two letters, as the names state, for example USD for
    /// currency.
    /// </summary>
    public string CurrencyIso3Code { get; set; }
    public string LocaleIso2Code { get; set; }
  }
}
