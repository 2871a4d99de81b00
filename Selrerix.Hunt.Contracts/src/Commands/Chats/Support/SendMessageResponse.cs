/*
 * Returns the id of the message that was sent.
 */
namespace Selrerix.Hunt.Commands.Chats.Support;

public sealed class SendMessageResponse:ISelrerixResponse
{
	public int MessageId { get; set; }
}
