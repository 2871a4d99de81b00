/*
 * Renders a price as a spannable for a price list. It always shows the PriceFrom amount. When
 * ShowOldPrice is set, a second amount follows after a space, struck through and shrunk to three
 * quarters of the size. Both amounts use N0 formatting, which groups thousands and shows no
 * decimals.
 */
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Selrerix.Hunt.Droid.Converters
{
    public class HuntPriceCollectionConverter : MvxValueConverter<PriceViewModel, ISpannable>
    {
        protected override ISpannable Convert(PriceViewModel value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null gives null, not an empty spannable.
            if (value == null)
            {
                return null;
            }

            var price = new SpannableStringBuilder();

            if (value.ShowOldPrice)
            {
                var strikethroughSpan = new StrikethroughSpan();

                var relativeSizeSpan = new RelativeSizeSpan(0.75f);

                var priceWithoutDiscountString = $"{value.CurrencySymbol}{value.PriceFrom:N0}";
                var priceString = new SpannableString(priceWithoutDiscountString);

                // Holds PriceFromWithoutDiscount with a leading space. For example, "$" and 2000
                // give " $2,000" under a culture that groups with commas.
                var priceWithDiscountString = $" {value.CurrencySymbol}{value.PriceFromWithoutDiscount:N0}";
                var priceWithDiscountSpannableString = new SpannableString(priceWithDiscountString);
                // Both spans start at index 1, so the separating space is neither struck through
                // nor shrunk. Both end at the string's length.
                priceWithDiscountSpannableString.SetSpan(strikethroughSpan, 1, priceWithDiscountString.Length, SpanTypes.InclusiveInclusive);
                priceWithDiscountSpannableString.SetSpan(relativeSizeSpan, 1, priceWithDiscountString.Length, SpanTypes.InclusiveInclusive);

                price.Append(priceString);
                price.Append(priceWithDiscountSpannableString);
            }
            else
            {
                var priceWithoutDiscountString = $"{value.CurrencySymbol}{value.PriceFrom:N0}";
                var priceString = new SpannableString(priceWithoutDiscountString);
                price.Append(priceString);
            }

            return price;
        }
    }
}
