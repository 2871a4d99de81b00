/*
 * Deletes Stripe data for the user name given to the constructor.
 */
namespace Selrerix.Hunt.Commands.Stripe.Outfitter;

public class DeleteStripeRequest : ISelrerixRequest<VoidResponse>
{
    public string UserName { get; private set; }

    public DeleteStripeRequest(string userName)
    {
        UserName = userName;
    }
}
