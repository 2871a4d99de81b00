/*
 * Sends a user's chat message with optional text and files; Extend supplies the chat id, user
 * name, location and agent.
 */
using System.Collections.Generic;
using Selrerix.Hunt.Dto.Chats;
using Selrerix.GeoIP;

namespace Selrerix.Hunt.Commands.Chats.User;

public sealed class SendMessageRequest : ISelrerixRequest<SendMessageResponse>
{
	public int ChatId { get; private set; }

	public string UserName { get; private set; } = default!;

	public GeoInformation UserLocation { get; private set; } = default!;
	
	public SelrerixAgent SelrerixAgent { get; private set; } = default!;
	
	public string? Text { get; set; }

	public IList<ChatMessageFileDto>? Files { get; set; }

	/// <summary>
	/// SummonSupport is a plain bool, so it stays false unless the client sets it.
	/// </summary>
	public bool SummonSupport { get; set; }

	public void Extend(int chatId, string userName,GeoInformation userLocation,SelrerixAgent selrerixAgent)
	{
		ChatId = chatId;
		UserName = userName;
		UserLocation = userLocation;
		SelrerixAgent = selrerixAgent;
	}
}
