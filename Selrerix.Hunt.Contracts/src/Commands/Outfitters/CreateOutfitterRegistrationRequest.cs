/*
 * Outfitter registration payload. The contact and company fields are publicly settable, while
 * UserLocation and ReferralCode have private setters and are set only by Extend. Comment is the
 * one optional text; the other strings are declared non-null but start as null until assigned.
 */
using System.ComponentModel.DataAnnotations;
using Selrerix.GeoIP;

namespace Selrerix.Hunt.Commands.Outfitters;

public class CreateOutfitterRegistrationRequest : ISelrerixRequest<VoidResponse>
{
	public GeoInformation UserLocation { get; private set; } = null!;
    public string ReferralCode { get; private set; } = null!;
    public string Email { get; set; } = null!;
    public string CompanyName { get; set; } = null!;
    public string ContactName { get; set; } = null!;
    public string WebSite { get; set; } = null!;
    public string? Comment { get; set; }
    public string TimezoneId { get; set; } = null!;

    public void Extend(GeoInformation userLocation, string referralCode)
    {
        UserLocation = userLocation;
        ReferralCode = referralCode;
    }
}
