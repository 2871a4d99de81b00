/*
 * Pages through chats for support. The nullable page index starts at 1, the page size is capped at
 * 10000, and the query has no length limit.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Commands.Chats.Support;

public sealed class GetChatsRequest:IPagedRequest,ISelrerixRequest<GetChatsResponse>
{
	[Range(1, int.MaxValue)]
	public int? PageIndex { get; set; }

	[Range(1, 10000)]
	public int? PageSize { get; set; }
	
	public string? Query { get; set; }
}
