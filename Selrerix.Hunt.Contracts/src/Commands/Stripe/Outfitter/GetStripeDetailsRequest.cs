/*
 * Fetches Stripe account details for the user that Extend names.
 */
namespace Selrerix.Hunt.Commands.Stripe.Outfitter;

public class GetStripeDetailsRequest : ISelrerixRequest<GetStripeDetailsResponse>
{
    public string UserName { get; private set; }

    public void Extend(string userName)
    {
        UserName = userName;
    }
}
