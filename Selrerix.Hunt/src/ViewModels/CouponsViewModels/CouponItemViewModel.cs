/*
 * Builds the two styled text blocks that a coupon row shows. The description comes from the
 * voucher's remarks, with a bold minimum-price line added when both a price and a currency are
 * set. The expiration line states either the expiry date or that there is none. The base
 * constructor formats the discount, and this constructor then builds Description and Expiration
 * once.
 */
using System;
using Selrerix.EnumHelpers;
using Selrerix.Hunt.Dto.Vouchers;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.ViewModels.SharedViewModels;

namespace Selrerix.Hunt.ViewModels.CouponsViewModels;

public class CouponItemViewModel : VoucherItemViewModel
{
    private AttributedTextViewModel _description;
    private AttributedTextViewModel _expiration;
    
    public CouponItemViewModel(VoucherDto voucher) : base(voucher)
    {
        Description = GetDescription(voucher);
        Expiration = GetExpiration(voucher);
    }
    
    public AttributedTextViewModel Description
    {
        get => _description;
        private set => SetProperty(ref _description, value);
    }
    
    public AttributedTextViewModel Expiration
    {
        get => _expiration;
        private set => SetProperty(ref _expiration, value);
    }

    AttributedTextViewModel GetDescription(VoucherDto voucher)
    {
        var result = new AttributedTextViewModel();
        result.AppendText(voucher.Remarks);
        // Both values must be present. A price without a currency, or a currency without a price,
        // leaves only the remarks. Example: a price of 2500 becomes the currency's display name
        // followed by "2,500" in an English culture, because N0 adds group separators and drops
        // decimals.
        if (voucher.TourMinAllowedPrice.HasValue && voucher.TourMinAllowedPriceCurrency.HasValue)
        {
            result.AppendText(Environment.NewLine)
                .AppendText("Use this coupon to book any hunt over ")
                .AppendText($"{voucher.TourMinAllowedPriceCurrency.DisplayName()}{voucher.TourMinAllowedPrice.Value:N0}", AttributedTextType.Bold);
        }
        // Build runs once, after the optional segments have been appended.
        result.Build();
        return result;
    }

    AttributedTextViewModel GetExpiration(VoucherDto voucher)
    {
        var result = new AttributedTextViewModel();
        if (voucher.ExpirationDate.HasValue)
        {
            // The d MMM yyyy pattern prints the day without a leading zero, then the abbreviated
            // month name and the four-digit year.
            result.AppendText($"This coupon expires on ")
                .AppendText($"{voucher.ExpirationDate.Value:d MMM yyyy}", AttributedTextType.Bold)
                .Build();
        }
        else
        {
            result.AppendText("This coupon has ")
                .AppendText("no expiration", AttributedTextType.Bold)
                .Build();
        }
        return result;
    }
}
