/*
 * Returns the public id of a newly created gift card.
 */
namespace Selrerix.Hunt.Commands.GiftCards;

public class CreateGiftCardResponse : ISelrerixResponse
{
    public string PublicId { get; set; }
}
