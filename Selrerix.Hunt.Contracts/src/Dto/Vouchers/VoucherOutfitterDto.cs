/*
 * Outfitter-facing voucher summary holding only the discounts, the discount currency, the issuer
 * type and the voucher type, without code, limits or usage.
 */
namespace Selrerix.Hunt.Dto.Vouchers
{
    using Selrerix.Hunt.Domain.Vouchers;

    public class VoucherOutfitterDto
    {
        public int? PercentageDiscount { get; set; }
        public Currency? AbsoluteDiscountCurrency { get; set; }
        public decimal? AbsoluteDiscount { get; set; }
        public IssuerType IssuerType { get; set; }
        public VoucherType VoucherType { get; set; }
    }
}
