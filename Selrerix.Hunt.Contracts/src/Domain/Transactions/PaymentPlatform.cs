/*
 * Payment platforms with explicit values Offline 1 and Stripe 2; 0 names no member.
 */
namespace Selrerix.Hunt.Domain.Transactions
{
    public enum PaymentPlatform
    {
        Offline = 1,
        Stripe = 2,
    }
}
