/*
 * Asks for a Stripe registration URL for the user that Extend names, given a country, an optional
 * currency and a return URL.
 */
namespace Selrerix.Hunt.Commands.Stripe.Outfitter;

public class GetStripeRegistrationUrlRequest : ISelrerixRequest<GetStripeRegistrationUrlResponse>
{
    public string UserName { get; private set; }

    public string Country { get; set; }
    public Currency? Currency { get; set; }
    public string ReturnUrl { get; set; }

    public void Extend(string userName)
    {
        UserName = userName;
    }
}
