/*
 * Turns payment terms into a bulleted list of deposit facts and hands it to the
 * BulletListTextConverter base with bullets forced on. With a deposit, it lists the amount and any
 * deadline, online payment and payment methods. With NoDeposit, it lists only that type's display
 * name.
 */
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Selrerix.EnumHelpers;
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Hunt.Domain.Outfitter;
using Selrerix.Hunt.ViewModels.HuntDetailsViewModels;
using Humanizer;
using System.Runtime;

namespace Selrerix.Hunt.Droid.Converters;

public class HuntDepositInfoConverter : BulletListTextConverter
{
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        var terms = value as TermsOfPaymentViewModel;

        if (terms is null)
        {
            return new SpannableString("");
        }

        var list = new List<SpannableString>();

        if (terms.DepositType != DepositType.NoDeposit)
        {
            if (terms.DepositType != DepositType.FixedSum)
            {
                // Types other than FixedSum show a percentage: an amount of 30 gives "30% "
                // followed by the lower-cased type display name.
                list.Add(new SpannableString($"{terms.DepositAmount}% {terms.DepositType.DisplayName().ToLower()}"));
            }
            else
            {
                // Fixed sums put the currency display name before the amount, with group
                // separators and no decimals.
                list.Add(new SpannableString($"{terms.Currency.DisplayName()}{terms.DepositAmount:N0}"));
            }

            if (terms.DepositDeadlineInDaysAfterBooking != null)
            {
                // Humanizer pluralizes, so 1 gives "Deadline: 1 day after booking" and 7 gives
                // "Deadline: 7 days after booking".
                list.Add(new SpannableString("Deadline: " + "day".ToQuantity(terms.DepositDeadlineInDaysAfterBooking.Value, ShowQuantityAs.Numeric) + " after booking"));
            }

            if (terms.OnlinePaymentsEnabled)
            {
                list.Add(GetSpanString("Online payment", "Available"));
            }

            if (terms.DepositPaymentMethods != null)
            {
                // Each PaymentMethods flag set in the value is humanized, and the results are
                // joined with commas.
                list.Add(GetSpanString("Payment options",  string.Join(", ", Enum<PaymentMethods>.GetValues().Where(x => terms.DepositPaymentMethods.Value.HasFlag(x)).Select(x => x.Humanize()))));
            }
        }
        else
        {
            list.Add(new SpannableString(terms.DepositType.DisplayName()));
        }

        // Passing true as the parameter makes the base add a bullet even when there is only one
        // entry.
        return base.Convert(list, targetType, true, culture);
    }

    private SpannableString GetSpanString(string title, string value)
    {
        var spanToEmphasize = new StyleSpan(TypefaceStyle.Bold);
        var fullString = title + ":  " + value;
        var spannable = new SpannableString(fullString);
        // Bold runs from where the value starts to the end, so "Online payment:  Available" bolds
        // only "Available".
        var vStart = fullString.IndexOf(value);
        var vEnd = fullString.Length;
        spannable.SetSpan(spanToEmphasize, vStart, vEnd, SpanTypes.ExclusiveExclusive);
        return spannable;
    }
}
