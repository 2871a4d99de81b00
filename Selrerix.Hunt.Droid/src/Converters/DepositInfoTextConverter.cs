/*
 * Builds a deposit reminder sentence from a payment view model. The currency and amount are bold,
 * and so is the deadline date when one is set. A null view model gives empty text.
 */
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters;

public class DepositInfoTextConverter : MvxValueConverter<PaymentInfoViewModel, ISpannable>
{
    protected override ISpannable Convert(PaymentInfoViewModel value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is null)
        {
            return new SpannableString("");
        }

        var builder = new SpannableStringBuilder();

        builder.Append("You have to pay deposit amount ");

        builder.Append($"{value.Currency}{value.Amount}", new StyleSpan(TypefaceStyle.Bold), SpanTypes.ExclusiveExclusive);

        if (value.Date != null)
        {
            builder.Append(" until ");

            // The custom pattern gives the day without padding, an abbreviated month and a
            // four-digit year; month names follow the current culture.
            builder.Append(value.Date.Value.ToString("d MMM yyyy"), new StyleSpan(TypefaceStyle.Bold), SpanTypes.ExclusiveExclusive);
        }

        builder.Append(" to outfitter.");

        return builder;
    }
}
