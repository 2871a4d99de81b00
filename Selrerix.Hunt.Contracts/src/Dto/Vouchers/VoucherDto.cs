/*
 * Describes a voucher: its code, nullable percentage and absolute discounts, issuer and voucher
 * type, and optional expiry and usage limit. It also holds an optional Currency, in which the
 * minimum hunt price and the used amount are given, and an optional gift card public id. The
 * members marked Obsolete are flagged wherever they are used.
 */
namespace Selrerix.Hunt.Dto.Vouchers
{
    using System;
    using Selrerix.Hunt.Domain.Vouchers;

    public class VoucherDto
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public int? PercentageDiscount { get; set; }
        public decimal? AbsoluteDiscount { get; set; }
        public IssuerType IssuerType { get; set; }
        public VoucherType VoucherType { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public int? MaxNumberOfUsages { get; set; }
        public Currency? Currency { get; set; }
        public decimal? HuntMinPrice { get; set; } // in Currency
        public decimal UsedAmount { get; set; } // spent in PromoCurrency (Currency)
        public string Remarks { get; set; } // for back office usage (support, admin...)
        public string GiftCardPublicId { get; set; }

        [Obsolete("2024-12-02")]
        public Currency? AbsoluteDiscountCurrency { get; set; }

        [Obsolete("2024-12-02")]
        public Currency? TourMinAllowedPriceCurrency { get; set; }
        
        [Obsolete("2024-12-02")]
        public decimal? TourMinAllowedPrice { get; set; }
    }
}
