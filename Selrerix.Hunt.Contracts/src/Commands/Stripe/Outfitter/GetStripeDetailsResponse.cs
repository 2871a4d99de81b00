/*
 * Returns the Stripe country and currency, whether charges and payouts are enabled, and a disabled
 * reason with an optional due date.
 */
using System;

namespace Selrerix.Hunt.Commands.Stripe.Outfitter;

public class GetStripeDetailsResponse : ISelrerixResponse
{
    public string StripeCountry { get; set; }
    public Currency StripeCurrency { get; set; }

    public bool ChargesEnabled { get; set; }
    public bool PayoutsEnabled { get; set; }

    public string DisabledReason { get; set; }
    public DateTime? DisabledDueBy { get; set; }
}
