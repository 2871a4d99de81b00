/*
 * Builds the final-payment part of the payment terms as spannable lines and hands them to the
 * bullet-list base converter, which produces the displayed text. The first line always states the
 * deadline and period. A second line, "Payment options", is added only when payment methods are
 * set, and its value part is bold.
 */
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Selrerix.EnumHelpers;
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Hunt.Domain.Outfitter;
using Selrerix.Hunt.ViewModels.HuntDetailsViewModels;
using Humanizer;
using MvvmCross.Converters;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Selrerix.Hunt.Droid.Converters
{
    public class HuntFinalPaymentInfoConverter : BulletListTextConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything that is not a TermsOfPaymentViewModel, null included, becomes an empty
            // spannable, and the base converter is never reached.
            if (value is not TermsOfPaymentViewModel terms)
            {
                return new SpannableString("");
            }
            
            var finalPayment = new List<SpannableString>();

            // The onsite period has no day count, so only its display name is shown. Other periods
            // prefix a quantity: for example, a 14-day deadline gives "14 days " followed by the
            // period's display name in lower case.
            if(terms.FinalPaymentPeriod != FinalPaymentPeriod.Onsite)
            {
                finalPayment.Add(new SpannableString("day".ToQuantity(terms.FinalPaymentDeadlineInDays.Value) + " " + 
                    terms.FinalPaymentPeriod.DisplayName().ToLower()));
            }
            else
            {
                finalPayment.Add(new SpannableString(terms.FinalPaymentPeriod.DisplayName() ?? ""));
            }

            if (terms.FinalPaymentMethods != null)
            {
                // Each PaymentMethods value is tested against the nullable flags value. Every
                // matching flag is humanized into words, and the results are joined with ", ".
                finalPayment.Add(GetSpanString("Payment options", string.Join(", ", 
                    Enum<PaymentMethods>.GetValues(false).Where(x => terms.FinalPaymentMethods.Value.HasFlag(x)).Select(x => x.Humanize()))));
            }

            // The list goes to the base converter with true as its parameter, in place of the
            // caller's parameter.
            return base.Convert(finalPayment, targetType, true, culture);
        }

        private SpannableString GetSpanString(string title, string value)
        {
            var boldSpan = new StyleSpan(TypefaceStyle.Bold);
            var incomeString = title + ":  " + value;
            var incomeSpanString = new SpannableString(incomeString);
            // The title and value are separated by a colon and two spaces. Bold runs from the
            // value's first occurrence to the end, so the title stays regular.
            var startValueIndex = incomeString.IndexOf(value);
            var endValueIndex = incomeString.Length;
            incomeSpanString.SetSpan(boldSpan, startValueIndex, endValueIndex, SpanTypes.ExclusiveExclusive);
            return incomeSpanString;
        }
    }
}
