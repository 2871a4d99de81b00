/*
 * Carries the Stripe update URL as a plain string.
 */
namespace Selrerix.Hunt.Commands.Stripe.Outfitter;

public class GetStripeUpdateUrlResponse : ISelrerixResponse
{
    public string StripeUrl { get; set; }
}
