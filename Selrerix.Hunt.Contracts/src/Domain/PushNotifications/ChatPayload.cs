/*
 * Push payload for the chat group that carries an integer chat id.
 */
using System.ComponentModel;

namespace Selrerix.Hunt.Domain.PushNotifications;

public class ChatPayload : PayloadBase
{
    [DisplayName("chatId")] public int ChatId { get; set; }

    public ChatPayload(int chatId) : base(PushNotificationGroup.Chat)
    {
        ChatId = chatId;
    }
}
