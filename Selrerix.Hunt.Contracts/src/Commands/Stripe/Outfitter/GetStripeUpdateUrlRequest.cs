/*
 * Asks for a Stripe update URL for the user that Extend names.
 */
namespace Selrerix.Hunt.Commands.Stripe.Outfitter;

public class GetStripeUpdateUrlRequest : ISelrerixRequest<GetStripeUpdateUrlResponse>
{
    public string UserName { get; private set; }

    public void Extend(string userName)
    {
        UserName = userName;
    }
}
