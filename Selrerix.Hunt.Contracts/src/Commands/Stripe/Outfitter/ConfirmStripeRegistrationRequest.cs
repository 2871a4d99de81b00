/*
 * Confirms Stripe registration with Code and State values for the user that Extend names.
 */
namespace Selrerix.Hunt.Commands.Stripe.Outfitter;

public class ConfirmStripeRegistrationRequest : ISelrerixRequest<VoidResponse>
{
    public string UserName { get; private set; }

    public string Code { get; set; }

    public string State { get; set; }

    public void Extend(string userName)
    {
        UserName = userName;
    }
}
