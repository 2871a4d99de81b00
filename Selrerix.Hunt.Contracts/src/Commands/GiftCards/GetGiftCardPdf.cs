/*
 * Requests a gift card as a PDF by public id, with an optional IsBlack flag; the response adds
 * nothing to FileResponse.
 */
namespace Selrerix.Hunt.Commands.GiftCards;

public class GetGiftCardPdfRequest : ISelrerixRequest<GetGiftCardPdfResponse>
{
    public void Extend(string publicId)
    {
        PublicId = publicId;
    }

    public string PublicId { get; private set; }

    public bool? IsBlack { get; set; }
}

public class GetGiftCardPdfResponse : FileResponse, ISelrerixResponse
{
}
