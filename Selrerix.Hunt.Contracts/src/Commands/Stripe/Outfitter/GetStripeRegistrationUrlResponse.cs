/*
 * Carries the Stripe registration URL as a plain string.
 */
namespace Selrerix.Hunt.Commands.Stripe.Outfitter;

public class GetStripeRegistrationUrlResponse : ISelrerixResponse
{
    public string StripeUrl { get; set; }
}
