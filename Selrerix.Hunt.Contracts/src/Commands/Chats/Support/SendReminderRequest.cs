/*
 * Triggers a reminder of a given notification type for one chat, with flags for a hunter reminder
 * and for including the last message.
 */
using Selrerix.Hunt.Domain.Chats;

namespace Selrerix.Hunt.Commands.Chats.Support;

public sealed class SendReminderRequest:ISelrerixRequest<VoidResponse>
{
	public int ChatId { get; private set; }

	public ChatNotificationType Type { get; set; }
	
	public bool HunterReminder { get; set; }
	
	public bool IncludeLastMessage { get; set; }
	
	public void Extend(int chatId)
	{
		this.ChatId=chatId;
	}
}
