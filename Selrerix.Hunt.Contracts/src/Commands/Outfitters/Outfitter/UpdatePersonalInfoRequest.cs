/*
 * Obsolete personal info update with editable company, contact, text and staff photo fields.
 * UserName and RealUserName are given only through Extend and are null until it runs.
 */
using System;
using Selrerix.Hunt.Dto;

namespace Selrerix.Hunt.Commands.Outfitters.Outfitter;

[Obsolete("2022-11-09")]
public class UpdatePersonalInfoRequest : ISelrerixRequest<VoidResponse>
{
	public string UserName { get; private set; } = null!;
	public string RealUserName { get; private set; } = null!;
    public string CompanyName { get; set; } = null!;
	public string ContactName { get; set; } = null!;
	public string? WhyHuntWithUsText { get; set; } = null!;
	public string? StaffMemberDetails { get; set; }
    public ImageDto? StaffMemberPhoto { get; set; }

    public void Extend(
        string userName, 
        string realUserName)
    {
        UserName = userName;
        RealUserName = realUserName;
    }
}
