/*
 * Created is zero, so an unset order state reads Created.
 */
namespace Selrerix.Hunt.Domain.GiftCards;

public enum GiftCardOrderState
{
    Created = 0,
    Paid = 1,
    Activated = 2,
    Refunded = 3
}
