/*
 * Request typed to VoidResponse that carries a chat identifier and the currency to use.
 */
namespace Selrerix.Hunt.Commands.Jobs;

public class ChatHunterFirstMessageNoResponseRequest : ISelrerixRequest<VoidResponse>
{
	public int ChatId { get; set; }
	public Currency Currency { get; set; }
}
