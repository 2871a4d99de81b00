/*
 * Renders a price view model as styled text. It shows either the current price alone, or, when the
 * old price is to be shown, the current price in the price color on one line and the pre-discount
 * price below it in grey, struck through and smaller. Both amounts share the currency symbol and
 * are formatted by ToPriceString with the ShowFractional flag. A null view model yields null.
 */
using System;
using System.Globalization;
using Android.App;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using AndroidX.Core.Content;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Selrerix.Mobile.Extensions;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters
{
    public class PriceConverter : MvxValueConverter<PriceViewModel, ISpannable>
    {
        protected override ISpannable Convert(PriceViewModel value, System.Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            var sb = new SpannableStringBuilder();

            var currency = value.CurrencySymbol;
            var priceString = value.PriceFrom.ToPriceString(value.ShowFractional);
            var oldPriceString = value.PriceFromWithoutDiscount.ToPriceString(value.ShowFractional);

            if (value.ShowOldPrice)
            {
                var priceColorSpan = new ForegroundColorSpan(new Color(ContextCompat.GetColor(Application.Context, Resource.Color.bill_price)));
                var oldPriceColorSpan = new ForegroundColorSpan(new Color(ContextCompat.GetColor(Application.Context, Resource.Color.grey_special)));
                var strikethroughSpan = new StrikethroughSpan();
                // 0.68f draws the old price at 68% of the surrounding text size.
                var oldPriceLabelSpan = new RelativeSizeSpan(0.68f);

                // The newline belongs to the price string, so the old price always starts on its
                // own line directly below.
                var price = currency + priceString + Environment.NewLine;
                var priceSpanner = new SpannableString(price);
                priceSpanner.SetSpan(priceColorSpan, 0, price.Length, SpanTypes.InclusiveInclusive);

                var oldPrice = currency + oldPriceString;
                var oldPriceSpanner = new SpannableString(oldPrice);
                oldPriceSpanner.SetSpan(oldPriceColorSpan, 0, oldPrice.Length, SpanTypes.InclusiveInclusive);
                oldPriceSpanner.SetSpan(strikethroughSpan, 0, oldPrice.Length, SpanTypes.InclusiveInclusive);
                oldPriceSpanner.SetSpan(oldPriceLabelSpan, 0, oldPrice.Length, SpanTypes.InclusiveInclusive);

                sb.Append(priceSpanner);
                sb.Append(oldPriceSpanner);
            }
            else
            {
                var fullPrice = currency + priceString;
                var priceSpanner = new SpannableString(fullPrice);
                // Without the old price no spans are applied, so the text takes the view's own
                // color and size.
                sb.Append(priceSpanner);
            }

            return sb;
        }
    }
}
