/*
 * Opens a chat from the hunter side. It needs message text of at most 500 characters, and it can
 * take files and links to an outfitter, territory, hunt or booking.
 */
using System.ComponentModel.DataAnnotations;
using Selrerix.Hunt.Dto.Chats;
using Selrerix.GeoIP;

namespace Selrerix.Hunt.Commands.Chats.Hunter;

public sealed class CreateChatRequest : ISelrerixRequest<CreateChatResponse>
{
	public string UserName { get; private set; } = default!;

	public GeoInformation UserLocation { get; private set; } = default!;
	
	public SelrerixAgent SelrerixAgent { get; private set; } = default!;
	
	public string? ReferralCode { get; private set; }

	[Required]
	[MaxLength(500)]
	public string? Text { get; set; }

	public IList<ChatMessageFileDto>? Files { get; set; }

	public int? OutfitterId { get; set; }
	
	public int? TerritoryId { get; set; }
	
	public int? HuntId { get; set; }

	public string? BookingId { get; set; }
	
	/// <summary>
	/// The user name, location, agent and referral code have private setters, so only this method
	/// fills them; of the four, only the referral code is declared nullable.
	/// </summary>
	public void Extend(string userName, GeoInformation userLocation,SelrerixAgent selrerixAgent, string? referralCode)
	{
		UserName = userName;
		UserLocation = userLocation;
		SelrerixAgent = selrerixAgent;
		ReferralCode = referralCode;
	}
}
