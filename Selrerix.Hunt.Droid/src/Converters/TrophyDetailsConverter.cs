/*
 * Builds the multi-line price breakdown for a trophy: the trophy name, then one line for each
 * positive fee or discount and one for a price increase. Each line pairs a grey 13dp label from
 * GetDescription with a bold 13dp amount from GetAmount. A newline is written before each line,
 * never after it, so the text does not end with an empty line. Money amounts use the display
 * currency, while the price increase is labelled with the original currency.
 */
using System;
using System.Globalization;
using Android.App;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using AndroidX.Core.Content;
using Selrerix.EnumHelpers;
using Selrerix.Hunt.ViewModels.HuntPriceCalculatorViewModels;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters
{
    public class TrophyDetailsConverter : MvxValueConverter<PriceFlexTrophyViewModel, ISpannable>
    {
        protected override ISpannable Convert(PriceFlexTrophyViewModel value, System.Type targetType, object parameter, CultureInfo culture)
        {
            SpannableString GetDescription(string text)
            {
                var spannableText = new SpannableString(text);
                // The spans are exclusive at both ends, so text appended right after this label
                // does not inherit its grey color or size.
                spannableText.SetSpan(new ForegroundColorSpan(new Color(ContextCompat.GetColor(Application.Context, Resource.Color.grey_simulation))), 0, text.Length, SpanTypes.ExclusiveExclusive);
                spannableText.SetSpan(new AbsoluteSizeSpan(13, true), 0, text.Length, SpanTypes.ExclusiveExclusive);
                return spannableText;
            }

            SpannableString GetAmount(string text)
            {
                var spannableText = new SpannableString(text);
                spannableText.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, text.Length, SpanTypes.ExclusiveExclusive);
                spannableText.SetSpan(new AbsoluteSizeSpan(13, true), 0, text.Length, SpanTypes.ExclusiveExclusive);
                return spannableText;
            }

            var trophyPriceDetails = value.Details;
            var currency = value.Currency.DisplayName();
            var originalCurrency = value.OriginalCurrency.DisplayName();

            var sb = new SpannableStringBuilder();

            // The name gets only a normal style span; its size and color come from the view.
            sb.Append(value.Name, new StyleSpan(TypefaceStyle.Normal), SpanTypes.ExclusiveExclusive);

            if (trophyPriceDetails.TrophyFee > 0)
            {
                sb.Append(Environment.NewLine);
                sb.Append(GetDescription("Trophy fee: "));
                // N0 rounds to whole units and adds group separators, so 1234.5 shows as 1,235
                // under an English culture.
                sb.Append(GetAmount($"{currency}{trophyPriceDetails.TrophyFee:N0}"));
            }

            if (trophyPriceDetails.ShootingFee > 0)
            {
                sb.Append(Environment.NewLine);
                sb.Append(GetDescription("Shooting fee: "));
                sb.Append(GetAmount($"{currency}{trophyPriceDetails.ShootingFee:N0}"));
            }

            if (trophyPriceDetails.LicenseFee > 0)
            {
                sb.Append(Environment.NewLine);
                sb.Append(GetDescription("License fee: "));
                sb.Append(GetAmount($"{currency}{trophyPriceDetails.LicenseFee:N0}"));
            }

            // Percent and absolute discounts are checked separately, so both lines appear, each
            // labelled "Discount: ", when both are positive.
            if (trophyPriceDetails.PercentDiscount > 0)
            {
                sb.Append(Environment.NewLine);
                sb.Append(GetDescription("Discount: "));
                sb.Append(GetAmount($"{trophyPriceDetails.PercentDiscount}%"));
            }

            if (trophyPriceDetails.AbsoluteDiscount > 0)
            {
                sb.Append(Environment.NewLine);
                sb.Append(GetDescription("Discount: "));
                sb.Append(GetAmount($"{currency}{trophyPriceDetails.AbsoluteDiscount:N0}"));
            }

            // IncrementPrice is already text and is shown as given; the line is skipped only for
            // null, whitespace or the exact string "0".
            if (!string.IsNullOrWhiteSpace(trophyPriceDetails.IncrementPrice) && trophyPriceDetails.IncrementPrice !="0")
            {
                sb.Append(Environment.NewLine);
                sb.Append(GetDescription($"Price Increase({originalCurrency}): "));
                sb.Append(GetAmount($"{trophyPriceDetails.IncrementPrice}"));
            }

            return sb;
        }
    }
}
