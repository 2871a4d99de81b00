/*
 * Returns the found chat's id and its interlocutor; both may be null.
 */
using Selrerix.Hunt.Dto;

namespace Selrerix.Hunt.Commands.Chats.User;

public sealed class FindChatResponse : ISelrerixResponse
{
	public int? Id { get; set; }
	
	public UserDto? Interlocutor { get; set; }
}
