namespace Selrerix.Hunt.Commands.GiftCards;

/// <summary>
/// The gift card a public id names.
/// </summary>
public class GetGiftCardResponse : ISelrerixResponse
{
    public string PublicId { get; set; }
}
