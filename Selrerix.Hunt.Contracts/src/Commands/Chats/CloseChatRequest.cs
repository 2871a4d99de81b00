/*
 * Closes a chat identified by a public Guid that Extend sets, and answers with VoidResponse.
 */
namespace Selrerix.Hunt.Commands.Chats
{
    public class CloseChatRequest : ISelrerixRequest<VoidResponse>
    {
        public Guid PublicId { get; private set; }

        public void Extend(Guid publicId) => PublicId = publicId;
    }
}
