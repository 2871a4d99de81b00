/*
 * Requests a chat's messages with an optional From time, an IncludeFrom flag and a page size.
 * Unlike the paged requests, PageSize has no range check and defaults to 0.
 */
namespace Selrerix.Hunt.Commands.Chats.User;

public sealed class GetChatMessagesRequest : ISelrerixRequest<GetChatMessagesResponse>
{
	public int ChatId { get; private set; }

	public string UserName { get; private set; } = default!;

	public string ChatRole { get; private set; } = default!;

	public DateTime? From { get; set; }

	public bool IncludeFrom { get; set; }
	
	public int PageSize { get; set; }

	public void Extend(int chatId, string userName, string сhatRole)
	{
		ChatId = chatId;
		UserName = userName;
		ChatRole = сhatRole;
	}
}
