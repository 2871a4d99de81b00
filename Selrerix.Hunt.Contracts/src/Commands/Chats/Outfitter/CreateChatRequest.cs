/*
 * Opens a chat from the outfitter side, which must name a booking; the message text is required
 * and capped at 500 characters.
 */
using System.ComponentModel.DataAnnotations;
using Selrerix.Hunt.Dto.Chats;
using Selrerix.GeoIP;

namespace Selrerix.Hunt.Commands.Chats.Outfitter;

public sealed class CreateChatRequest : ISelrerixRequest<CreateChatResponse>
{
	public string UserName { get; private set; } = default!;

	public GeoInformation UserLocation { get; private set; } = default!;
	
	public SelrerixAgent SelrerixAgent { get; private set; } = default!;
	
	[Required]
	[MaxLength(500)]
	public string? Text { get; set; }

	public IList<ChatMessageFileDto>? Files { get; set; }

	[Required]
	public string BookingId { get; set; } = default!;

	/// <summary>
	/// Unlike the hunter version, this one takes no referral code; Extend sets the user name,
	/// location and agent.
	/// </summary>
	public void Extend(string userName,GeoInformation userLocation,SelrerixAgent selrerixAgent)
	{
		UserName = userName;
		UserLocation = userLocation;
		SelrerixAgent = selrerixAgent;
	}
}
