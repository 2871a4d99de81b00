/*
 * Renders a single-line colored price. When ShowOldPrice is set, it shows PriceFrom in bronze,
 * then a space and PriceFromWithoutDiscount in baseRed with strikethrough. Otherwise it shows only
 * PriceFrom in baseRed. Colors come from resources through the application context, and amounts
 * use N0 formatting, with grouped thousands and no decimals.
 */
using Android.App;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Selrerix.Hunt.Droid.Converters
{
    public class HuntPriceSingleLineConverter : MvxValueConverter<PriceViewModel, ISpannable>
    {
        protected override ISpannable Convert(PriceViewModel value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                // Null gives null, not an empty spannable.
                return null;
            }

            var price = new SpannableStringBuilder();

            if (value.ShowOldPrice)
            {
                var color = new ForegroundColorSpan(new Android.Graphics.Color(AndroidX.Core.Content.ContextCompat.GetColor(Application.Context, Resource.Color.bronze)));
                var normalColor = new ForegroundColorSpan(new Android.Graphics.Color(AndroidX.Core.Content.ContextCompat.GetColor(Application.Context, Resource.Color.baseRed)));

                var strikethroughSpan = new StrikethroughSpan();

                var priceWithoutDiscountString = $"{value.CurrencySymbol}{value.PriceFrom:N0}";
                var priceString = new SpannableString(priceWithoutDiscountString);
                // The bronze color covers the whole first amount.
                priceString.SetSpan(color, 0, priceWithoutDiscountString.Length, SpanTypes.InclusiveInclusive);

                // Worked example: with "€" and 1200 under comma grouping, this becomes " €1,200".
                var priceWithDiscountString = $" {value.CurrencySymbol}{value.PriceFromWithoutDiscount:N0}";
                var priceWithDiscountSpannableString = new SpannableString(priceWithDiscountString);
                // Both spans start at index 1, so the leading space is neither colored nor struck
                // through. Only "€1,200" in the example above is styled.
                priceWithDiscountSpannableString.SetSpan(normalColor, 1, priceWithDiscountString.Length, SpanTypes.InclusiveInclusive);
                priceWithDiscountSpannableString.SetSpan(strikethroughSpan, 1, priceWithDiscountString.Length, SpanTypes.InclusiveInclusive);

                price.Append(priceString);
                price.Append(priceWithDiscountSpannableString);
            }
            else
            {
                // Same amount and format as the first branch, but colored baseRed instead of
                // bronze and with no second amount.
                var colorSpan = new ForegroundColorSpan(new Android.Graphics.Color(AndroidX.Core.Content.ContextCompat.GetColor(Application.Context, Resource.Color.baseRed)));
                var priceWithoutDiscountString = $"{value.CurrencySymbol}{value.PriceFrom:N0}";
                var priceString = new SpannableString(priceWithoutDiscountString);
                priceString.SetSpan(colorSpan, 0, priceWithoutDiscountString.Length, SpanTypes.InclusiveInclusive);
                price.Append(priceString);
            }

            return price;
        }
    }
}
