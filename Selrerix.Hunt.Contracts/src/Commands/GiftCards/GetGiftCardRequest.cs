/*
 * Requests one gift card by its public id, which only Extend sets.
 */
namespace Selrerix.Hunt.Commands.GiftCards;

public class GetGiftCardRequest : ISelrerixRequest<GetGiftCardResponse>
{
    public void Extend(string publicId)
    {
        PublicId = publicId;
    }

    public string PublicId { get; private set; }
}
