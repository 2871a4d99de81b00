/*
 * Voucher kinds with explicit values Coupon 1, PromoCode 2 and GiftCard 3.
 */
namespace Selrerix.Hunt.Domain.Vouchers
{
    public enum VoucherType
    {
        Coupon = 1,
        PromoCode = 2,
        GiftCard = 3,
    }
}
