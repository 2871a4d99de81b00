/*
 * Holds a raw Stripe event body and its signature string, both set once by the constructor.
 */
namespace Selrerix.Hunt.Commands.Stripe;

public class ProcessStripeEventRequest : ISelrerixRequest<VoidResponse>
{
    public string JsonBody { get; private set; }
    public string Signature { get; private set; }

    public ProcessStripeEventRequest(string jsonBody, string signature)
    {
        JsonBody = jsonBody;
        Signature = signature;
    }
}
