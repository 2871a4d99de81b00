/*
 * Marks messages as delivered for a user in a role; it carries no chat id, only the user and the
 * role.
 */
namespace Selrerix.Hunt.Commands.Chats.User;

public sealed class MarkMessagesAsDeliveredRequest : ISelrerixRequest<VoidResponse>
{
	public string UserName { get; private set; } = default!;
	
	public string ChatRole { get; private set; } = default!;
	
	public void Extend(string userName, string сhatRole)
	{
		UserName = userName;
		ChatRole = сhatRole;
	}
}
