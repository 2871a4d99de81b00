/*
 * Personal info update that takes the country and associations as ids rather than DTOs, the photo
 * as an ImageV2Dto and the landing image as a CropableImageDto. UserName and RealUserName are
 * private-set and filled by Extend.
 */
using System.Collections.Generic;
using Selrerix.Hunt.Domain.Outfitter;
using Selrerix.Hunt.Dto;

namespace Selrerix.Hunt.Commands.Outfitters.Outfitter;

public class UpdatePersonalInfoV2Request : ISelrerixRequest<VoidResponse>
{
	public string UserName { get; private set; } = null!;
	public string RealUserName { get; private set; } = null!;
    public string CompanyName { get; set; } = null!;
	public string ContactName { get; set; } = null!;
	public int CountryId { get; set; }
	public string TimezoneId { get; set; } = null!;
	public string PhoneNumber { get; set; } = null!;
	public string? WebSiteUrl { get; set; } = null!;
	/// <summary>
	/// A plain int here, so an omitted year arrives as 0, unlike the nullable year in
	/// GetPersonalInfoV2Response.
	/// </summary>
	public int FoundationYear { get; set; }
    public string? WhyHuntWithUsText { get; set; }
    public string? StaffMemberDetails { get; set; }
    public ImageV2Dto Photo { get; set; }
    public CropableImageDto LandingImage { get; set; }
    public Currency Currency { get; set; }
    /// <summary>
    /// No initializer, so the id list is null when not sent.
    /// </summary>
    public List<int> AssociationIds { get; set; }
    public string LocaleIso2Code { get; set; }

    public void Extend(
        string userName, 
        string realUserName)
    {
        UserName = userName;
        RealUserName = realUserName;
    }
}
