/*
 * Obsolete personal info payload holding company and contact names, optional descriptive texts,
 * and the staff photo both as a URL and as an ImageDto.
 */
using System;
using Selrerix.Hunt.Dto;

namespace Selrerix.Hunt.Commands.Outfitters.Outfitter;

[Obsolete("2022-11-09")]
public class GetPersonalInfoResponse : ISelrerixResponse
{
	public string CompanyName { get; set; } = null!;

	public string ContactName { get; set; } = null!;

	public string? WhyHuntWithUsText { get; set; } = null!;

	public string? StaffMemberDetails { get; set; }

	public string? StaffMemberPhotoUrl { get; set; }

    public ImageDto? StaffMemberPhoto { get; set; }
}
