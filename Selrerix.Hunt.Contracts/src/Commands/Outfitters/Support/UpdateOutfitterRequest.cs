/*
 * Support update of an outfitter's settings: responsible person, rating adjustment, payment and
 * marketing flags, commission template, agreement requirement, visibility, notes, tags and chat
 * role. Extend sets the outfitter id, the acting user name and the role set.
 */
using System.Collections.Generic;

namespace Selrerix.Hunt.Commands.Outfitters.Support;

public class UpdateOutfitterRequest : ISelrerixRequest<VoidResponse>
{
	public int OutfitterId { get; private set; }
	public string UserName { get; private set; } = null!;
	public ISet<string> UserRoles { get; private set; } = null!;
	public string? ResponsiblePerson { get; set; }
    public double SelrerixRatingAdjustment { get; set; }
    public bool OnlinePaymentsEnabled { get; set; }
    public bool IsLocalMarketingEnabled { get; set; }
    public int CommissionTemplateId { get; set; }
    public bool RequireAgreement { get; set; }
    public bool IsHidden { get; set; }
    public string? Notes { get; set; }
    public IList<string>? Tags { get; set; }

    /// <summary>
    /// No initializer, so ChatRole is null when not supplied.
    /// </summary>
    public string ChatRole { get; set; }

    public void Extend(int outfitterId, string userName, ISet<string> userRoles)
    {
        OutfitterId = outfitterId;
        UserName = userName;
        UserRoles = userRoles;
    }
}
