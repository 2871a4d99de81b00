/*
 * Asks to combine gift cards for the user named through Extend; the request carries nothing else.
 */
namespace Selrerix.Hunt.Commands.GiftCards.Hunter;

public class CombineGiftCardsRequest : ISelrerixRequest<VoidResponse>
{
    public void Extend(string userName)
    {
        UserName = userName;
    }

    public string UserName { get; private set; }
}
