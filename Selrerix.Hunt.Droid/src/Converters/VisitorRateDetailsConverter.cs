/*
 * Builds the visitor rate summary text: a bold title, a daily rate line with a bold currency
 * amount, and at most one discount line. A null view model yields an empty spannable rather than
 * null.
 */
using System;
using System.Globalization;
using Android.App;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Selrerix.EnumHelpers;
using Selrerix.Hunt.ViewModels.HuntPriceCalculatorViewModels;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters
{
    public class VisitorRateDetailsConverter : MvxValueConverter<VisitorRateViewModel, ISpannable>
    {
        protected override ISpannable Convert(VisitorRateViewModel value, System.Type targetType, object parameter, CultureInfo culture)
        {
            if (value is null) return new SpannableString(string.Empty);

            var sb = new SpannableStringBuilder();
            sb.Append(value.Title, new StyleSpan(TypefaceStyle.Bold), SpanTypes.ExclusiveExclusive);
            sb.Append(Environment.NewLine);
            sb.Append("daily rate: ");
            // N0 rounds the rate to whole currency units and adds group separators.
            sb.Append($"{value.Currency.DisplayName()}{value.DailyRate:N0}", new StyleSpan(TypefaceStyle.Bold), SpanTypes.ExclusiveExclusive);

            // A percent discount takes precedence; the absolute discount is shown only when there
            // is no positive percent discount, unlike the trophy converter, which can show both.
            if (value.PercentDiscount > 0)
            {
                sb.Append(Environment.NewLine);
                sb.Append("discount: ");
                sb.Append($"{value.PercentDiscount}%", new StyleSpan(TypefaceStyle.Bold), SpanTypes.ExclusiveExclusive);
            }
            else if (value.AbsoluteDiscount > 0)
            {
                sb.Append(Environment.NewLine);
                sb.Append("discount: ");
                sb.Append($"{value.Currency.DisplayName()}{value.AbsoluteDiscount:N0}", new StyleSpan(TypefaceStyle.Bold), SpanTypes.ExclusiveExclusive);
            }

            return sb;
        }
    }
}
