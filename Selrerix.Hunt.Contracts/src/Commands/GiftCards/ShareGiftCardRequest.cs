/*
 * Shares the gift card given by public id, which is set through Extend, with a recipient email
 * address.
 */
namespace Selrerix.Hunt.Commands.GiftCards;

public class ShareGiftCardRequest : ISelrerixRequest<VoidResponse>
{
    public void Extend(string publicId)
    {
        PublicId = publicId;
    }

    public string PublicId { get; private set; }

    public string RecipientEmail { get; set; }
}
