/*
 * Presents a gift card row. The voucher's remarks serve as the card number, and a flag says
 * whether this row carries the gift card group title. The used amount is formatted with the
 * discount currency, falling back to US dollars when none is set.
 */
using Selrerix.EnumHelpers;
using Selrerix.Hunt.Dto.Vouchers;

namespace Selrerix.Hunt.ViewModels.CouponsViewModels;

public class GiftCardItemViewModel : VoucherItemViewModel
{
    private bool _groupTitleVisible;
    private string _number;
    private string _usedAmount;
    
    public GiftCardItemViewModel(VoucherDto voucher, bool groupTitleVisible) : base(voucher)
    {
        GroupTitleVisible = groupTitleVisible;
        Number = voucher.Remarks;
        UsedAmount = GetUsedAmount(voucher);
    }

    public bool GroupTitleVisible
    {
        get => _groupTitleVisible;
        private set => SetProperty(ref _groupTitleVisible, value);
    }
    
    public string Number
    {
        get => _number;
        private set => SetProperty(ref _number, value);
    }

    public string UsedAmount
    {
        get => _usedAmount;
        private set => SetProperty(ref _usedAmount, value);
    }

    string GetUsedAmount(VoucherDto voucher)
    {
        // Example: a voucher with no currency and a UsedAmount of 1200 reads as the US dollar
        // display name followed by "1,200 used".
        var currency = voucher.AbsoluteDiscountCurrency ?? Currency.UsDollar;
        return $"{currency.DisplayName()}{voucher.UsedAmount:N0} used";
    }
}
