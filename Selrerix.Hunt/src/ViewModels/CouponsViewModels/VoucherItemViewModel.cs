/*
 * Base class for coupon and gift card rows. It keeps the source voucher and formats its discount
 * once, in the constructor.
 */
using Selrerix.EnumHelpers;
using Selrerix.Hunt.Dto.Vouchers;

namespace Selrerix.Hunt.ViewModels.CouponsViewModels;

public abstract class VoucherItemViewModel : ItemViewModel
{
    private string _discount;
    
    public VoucherItemViewModel(VoucherDto voucher)
    {
        Discount = GetDiscount(voucher);
        Voucher = voucher;
    }

    public string Discount
    {
        get => _discount;
        private set => SetProperty(ref _discount, value);
    }

    internal VoucherDto Voucher { get; private set; }
    
    string GetDiscount(VoucherDto voucher)
    {
        var currency = voucher.AbsoluteDiscountCurrency ?? Currency.UsDollar;
        // An absolute discount takes priority over a percentage. For example, 150 with no currency
        // gives the US dollar display name followed by "150", and a 15 percent discount alone
        // gives "15%".
        return voucher.AbsoluteDiscount.HasValue ? $"{currency.DisplayName()}{voucher.AbsoluteDiscount:N0}" : $"{voucher.PercentageDiscount}%";
    }
}
