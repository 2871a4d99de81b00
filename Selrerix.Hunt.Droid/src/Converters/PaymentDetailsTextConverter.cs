/*
 * Builds one styled multi-line text from a list of payment method details for display in a text
 * view. Convert maps each entry through GetPaymentGroupString, which renders a bold 16dp title
 * followed by key and value detail lines in colors read from app resources. Convert then joins the
 * groups with a blank line between them. An empty list yields null rather than an empty text.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.App;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using AndroidX.Core.Content;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Commands.Finance;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters
{
    public class PaymentDetailsTextConverter : MvxValueConverter<IList<GetAvailablePaymentMethodsResponse.PaymentMethodDetailsDto>, ISpannable>
    {
        protected override ISpannable Convert(IList<GetAvailablePaymentMethodsResponse.PaymentMethodDetailsDto> value, System.Type targetType, object parameter, CultureInfo culture)
        {
            if (value.IsEmpty()) return null;

            var sb = new SpannableStringBuilder();

            var paymentGroups = value.Select(GetPaymentGroupString).ToList();

            foreach (var paymentGroup in paymentGroups)
            {
                sb.Append(paymentGroup);
                // Groups are separated by a blank line, but none is appended after the last group,
                // so the text ends with the final detail line.
                if (paymentGroups.IndexOf(paymentGroup) < paymentGroups.Count - 1)
                {
                    sb.Append("\n\n");
                }
            }

            return sb;
        }

        private ISpannable GetPaymentGroupString(GetAvailablePaymentMethodsResponse.PaymentMethodDetailsDto paymentMethodDetailsDto)
        {
            var sb = new SpannableStringBuilder();

            var title = new SpannableString(paymentMethodDetailsDto.Title);
            // The true argument makes 16 a dip size, so the title scales with screen density
            // rather than using raw pixels.
            title.SetSpan(new AbsoluteSizeSpan(16, true), 0, paymentMethodDetailsDto.Title.Length, SpanTypes.InclusiveInclusive);
            title.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, paymentMethodDetailsDto.Title.Length, SpanTypes.ExclusiveExclusive);

            sb.Append(title);
            sb.Append("\n\n");

            foreach (var detail in paymentMethodDetailsDto.Details)
            {
                var key = new SpannableString(detail.Key);
                key.SetSpan(new ForegroundColorSpan(new Color(ContextCompat.GetColor(Application.Context, Resource.Color.bill_grey))), 0, detail.Key.Length, SpanTypes.InclusiveInclusive);
                key.SetSpan(new AbsoluteSizeSpan(13, true), 0, detail.Key.Length, SpanTypes.InclusiveInclusive);
                key.SetSpan(new StyleSpan(TypefaceStyle.Normal), 0, detail.Key.Length, SpanTypes.InclusiveInclusive);

                var value = new SpannableString(detail.Value);
                value.SetSpan(new ForegroundColorSpan(new Color(ContextCompat.GetColor(Application.Context, Resource.Color.grey_special))), 0, detail.Value.Length, SpanTypes.InclusiveInclusive);
                value.SetSpan(new AbsoluteSizeSpan(13, true), 0, detail.Value.Length, SpanTypes.InclusiveInclusive);
                value.SetSpan(new StyleSpan(TypefaceStyle.Normal), 0, detail.Value.Length, SpanTypes.InclusiveInclusive);

                // A detail with an empty key is shown as its value alone, without the three-space
                // gap that otherwise separates key from value.
                if (key.Length() > 0)
                {
                    sb.Append(key);
                    sb.Append("   ");
                }
                sb.Append(value);

                // Detail lines are separated by single newlines with none after the last, so the
                // caller's blank-line separator follows directly.
                if (paymentMethodDetailsDto.Details.IndexOf(detail) < paymentMethodDetailsDto.Details.Count - 1) sb.Append("\n");
            }

            return sb;
        }
    }
}
