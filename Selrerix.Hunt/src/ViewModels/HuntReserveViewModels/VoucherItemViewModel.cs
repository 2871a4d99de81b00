/*
 * Wraps a voucher DTO as a list item with a display label and a coupon flag, both computed once in
 * the constructor; the DTO is kept for internal use.
 */
using Selrerix.EnumHelpers;
using Selrerix.Hunt.Domain.Vouchers;
using Selrerix.Hunt.Dto.Vouchers;

namespace Selrerix.Hunt.ViewModels.HuntReserveViewModels;

public class VoucherItemViewModel : ItemViewModel
{
    private string _name;
    private bool _isCoupon;

    public VoucherItemViewModel(VoucherDto voucher)
    {
        Name = GetName(voucher);
        IsCoupon = GetIsCoupon(voucher);
        Voucher = voucher;
    }

    public string Name
    {
        get => _name;
        private set => SetProperty(ref _name, value);
    }

    public bool IsCoupon
    {
        get => _isCoupon;
        private set => SetProperty(ref _isCoupon, value);
    }

    internal VoucherDto Voucher { get; private set; }

    private string GetName(VoucherDto voucher)
    {
        var part1 = GetIsCoupon(voucher) ? "Coupon" : "Gift card";
        // An absolute discount wins over a percentage, e.g. "Coupon 15%"; a null currency adds no
        // prefix.
        var part2 = voucher.AbsoluteDiscount != null ? 
            $"{voucher.AbsoluteDiscountCurrency?.DisplayName()}{voucher.AbsoluteDiscount}" :
            $"{voucher.PercentageDiscount}%";
        return part1 + " " + part2;
    }

    private bool GetIsCoupon(VoucherDto voucher)
    {
        // Promo codes are labelled as coupons; every other type gets the "Gift card" label.
        return voucher.VoucherType == VoucherType.Coupon || voucher.VoucherType == VoucherType.PromoCode;
    }
}
