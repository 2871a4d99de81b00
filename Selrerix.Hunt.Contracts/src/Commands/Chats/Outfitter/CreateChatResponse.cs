/*
 * Returns the id of the new chat and a message id.
 */
namespace Selrerix.Hunt.Commands.Chats.Outfitter;

public sealed class CreateChatResponse : ISelrerixResponse
{
	public int ChatId { get; set; }

	public int MessageId { get; set; }
}
