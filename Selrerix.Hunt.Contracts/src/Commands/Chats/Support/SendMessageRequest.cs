/*
 * Sends a chat message from the support side. Both the text and the files are optional, and Extend
 * supplies the chat id, user name, location and agent.
 */
using System.Collections.Generic;
using Selrerix.Hunt.Dto.Chats;
using Selrerix.GeoIP;

namespace Selrerix.Hunt.Commands.Chats.Support;

public sealed class SendMessageRequest:ISelrerixRequest<SendMessageResponse>
{
	public int ChatId { get; private set; }

	public string UserName { get; private set; } = default!;

	public GeoInformation UserLocation { get; private set; } = default!;
	
	public SelrerixAgent SelrerixAgent { get; private set; } = default!;
	
	public string? Text { get; set; }
	
	public IList<ChatMessageFileDto>? Files { get; set; }

	/// <summary>
	/// SenderId is nullable and set by the client, so a request may leave it unset.
	/// </summary>
	public int? SenderId { get; set; }
	
	public void Extend(int chatId, string userName,GeoInformation userLocation,SelrerixAgent selrerixAgent)
	{
		this.ChatId=chatId;
		this.UserName=userName;
		this.UserLocation=userLocation;
		this.SelrerixAgent=selrerixAgent;
	}
}
