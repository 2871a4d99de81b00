/*
 * Asks for the chats tied to one leads notification id.
 */
namespace Selrerix.Hunt.Commands.Chats.User
{
	public sealed class GetChatsWithLeadsRequest : ISelrerixRequest<GetChatsWithLeadsResponse>
	{
		public Guid ChatLeadsNotificationId { get; set; }
	}
}
