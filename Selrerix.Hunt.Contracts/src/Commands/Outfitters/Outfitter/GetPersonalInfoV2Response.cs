/*
 * Personal info payload with identity and contact fields, the country as a DestinationItemDto,
 * timezone, locale, currency, associations, two optional images and an agreement-signed flag.
 */
using System.Collections.Generic;
using Selrerix.Hunt.Domain.Outfitter;
using Selrerix.Hunt.Dto;
using Selrerix.Hunt.Dto.Associations;
using Selrerix.Hunt.Dto.Destinations;

namespace Selrerix.Hunt.Commands.Outfitters.Outfitter;

public class GetPersonalInfoV2Response : ISelrerixResponse
{
    public int Id { get; set; }
	public string CompanyName { get; set; } = null!;
	public string ContactName { get; set; } = null!;
    /// <summary>
    /// Country, Associations and LocaleIso2Code have neither an initializer nor a null! marker, so
    /// they are null until set.
    /// </summary>
    public DestinationItemDto Country { get; set; }
    public string TimezoneId { get; set; } = null!;
	public string PhoneNumber { get; set; } = null!;
	public string? WebSiteUrl { get; set; }
    /// <summary>
    /// Nullable, so an unknown founding year stays null rather than 0.
    /// </summary>
    public int? FoundationYear { get; set; }
    public string? WhyHuntWithUsText { get; set; }
    public string? StaffMemberDetails { get; set; }
    public ImageV2Dto? Photo { get; set; }
    public ImageV2Dto? LandingImage { get; set; }
    public Currency Currency { get; set; }
    public List<AssociationItemDto> Associations { get; set; }
    public string LocaleIso2Code { get; set; }
    public bool AgreementHasBeenSigned { get; set; }
}
