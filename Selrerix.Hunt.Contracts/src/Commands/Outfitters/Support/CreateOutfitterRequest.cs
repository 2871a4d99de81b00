/*
 * Outfitter creation payload with company, contact, country, timezone, currency, website and
 * commission template fields, plus a user name, location and referral code that only Extend sets.
 * PhoneNumber, ResponsiblePerson and RegistrationId are optional.
 */
using System.ComponentModel.DataAnnotations;
using Selrerix.GeoIP;

namespace Selrerix.Hunt.Commands.Outfitters.Support;

public class CreateOutfitterRequest : ISelrerixRequest<VoidResponse>
{
	public string UserName { get; private set; } = null!;
	public GeoInformation UserLocation { get; private set; } = null!;
    public string ReferralCode { get; private set; } = null!;
    public string Email { get; set; } = null!;
    public string CompanyName { get; set; } = null!;
    public string? PhoneNumber { get; set; }
    public string ContactName { get; set; } = null!;
    public string Country { get; set; } = null!;
    public string TimezoneId { get; set; } = null!;
    public Currency Currency { get; set; }
    public string WebSite { get; set; } = null!;
    /// <summary>
    /// A plain int, so it is 0 when not supplied, whereas RegistrationId below stays null.
    /// </summary>
    public int CommissionTemplateId { get; set; }
    public string? ResponsiblePerson { get; set; }
    public int? RegistrationId { get; set; }

    public void Extend(
        string userName, 
        GeoInformation userLocation, 
        string referralCode)
    {
        UserName = userName;
        UserLocation = userLocation;
        ReferralCode = referralCode;
    }
}
