/*
 * Pages through the chats of a user in a role, with an optional query and an optional archived
 * flag. The page index starts at 1 and the page size is capped at 10000.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Commands.Chats.User;

public sealed class GetChatsRequest:IPagedRequest,ISelrerixRequest<GetChatsResponse>
{
	public string UserName { get; private set; } = default!;
	
	public string ChatRole { get; private set; } = default!;
	
	[Range(1, int.MaxValue)]
	public int? PageIndex { get; set; }

	[Range(1, 10000)]
	public int? PageSize { get; set; }
	
	public string? Query { get; set; }
	
	/// <summary>
	/// This flag is nullable, so the archived state can be left unspecified.
	/// </summary>
	public bool? IsArchived { get; set; }

	public void Extend(string userName, string сhatRole)
	{
		UserName = userName;
		ChatRole = сhatRole;
	}
}
