/*
 * Marks a chat's messages as read, carrying a LastReadDate from the client; Extend sets the chat
 * id, user and role.
 */
namespace Selrerix.Hunt.Commands.Chats.User
{
	public sealed class MarkMessagesAsReadRequest : ISelrerixRequest<VoidResponse>
	{
		public int ChatId { get; private set; }

		public string UserName { get; private set; } = default!;

		public string ChatRole { get; private set; } = default!;
		
		public DateTime LastReadDate { get; set; }

		public void Extend(int chatId, string userName, string сhatRole)
		{
			ChatId = chatId;
			UserName = userName;
			ChatRole = сhatRole;
		}
	}
}
