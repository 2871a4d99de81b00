/*
 * Returns Stripe fee figures as decimals, with an ACH fee percent and a USD cap beside an
 * availability flag.
 */
namespace Selrerix.Hunt.Commands.Stripe;

public class GetStripeFeesResponse : ISelrerixResponse
{
    public decimal ChargeFeePercent { get; set; }
    
    public bool AchPaymentAvailable { get; set; }
    public decimal AchFeePercent { get; set; }
    public decimal AchFeeCapInUsd { get; set; }
}
