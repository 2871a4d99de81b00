/*
 * Stripe transaction origins with fixed values; None is zero, the default.
 */
namespace Selrerix.Hunt.Models
{
    public enum StripeTransactionSource
    {
        None = 0,
        BookingDeposit = 1,
        OutstandingBalances = 2
    }
}
