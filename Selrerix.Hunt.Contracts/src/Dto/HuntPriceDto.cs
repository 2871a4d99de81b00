/*
 * Carries a hunt price breakdown in a single Currency. Accommodation, trophy fee and package price
 * each come with a discounted variant, alongside extra services, other fees, a subtotal and
 * totals. The price is split into a deposit and a final payment with optional due dates. The
 * voucher discount is given in both the hunt currency and the promo currency, next to the applied
 * VoucherDto, which may be null. Nothing is computed here; whoever fills the object sets every
 * value.
 */
namespace Selrerix.Hunt.Dto
{
    using System;
    using Selrerix.Hunt.Dto.Vouchers;

    public class HuntPriceDto
    {
        public Currency Currency { get; set; }
        public int HuntDuration { get; set; }
        public int ChargeableDaysCount { get; set; }
        public decimal AccommodationPrice { get; set; }
        public decimal AccommodationPriceWithDiscount { get; set; }
        public decimal TrophyFee { get; set; }
        public decimal TrophyFeeWithDiscount { get; set; }
        public decimal ExtraPaidServicesPrice { get; set; }
        public decimal OtherFee { get; set; }
        public decimal PackagePrice { get; set; }
        public decimal PackagePriceWithDiscount { get; set; }
        public decimal TotalPrice { get; set; }
        public decimal SubtotalPriceWithDiscount { get; set; }
        public decimal TotalPriceWithDiscount { get; set; }
        public decimal Deposit { get; set; }
        public decimal FinalPayment { get; set; }
        public DateTime? DepositDate { get; set; }
        public DateTime? FinalPaymentDate { get; set; }
        public decimal VoucherDiscountInHuntCurrency { get; set; }
        public decimal VoucherDiscountInPromoCurrency { get; set; }
        public VoucherDto VoucherApplied { get; set; }
    }
}
