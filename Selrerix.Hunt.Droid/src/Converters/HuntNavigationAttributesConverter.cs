/*
 * Renders a hunt's travel details as a multi-line spannable, one "title value" line per fact, with
 * each value in bold. The airport and distance lines appear only when their text is non-blank,
 * while both transfer lines always appear. Every line ends with a newline except the railway
 * transfer line, which is always last, so the text has no trailing empty line.
 */
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Selrerix.Hunt.ViewModels.HuntDetailsViewModels;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Selrerix.Hunt.Droid.Converters
{
    public class HuntNavigationAttributesConverter : MvxValueConverter<NavigationViewModel, ISpannable>
    {
        protected override ISpannable Convert(NavigationViewModel value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return new SpannableString("");
            }

            var output = new SpannableStringBuilder();

            if (!string.IsNullOrWhiteSpace(value.NearestAirport))
            {
                output.Append(GetSpanString("Nearest airport: ", value.NearestAirport));
            }

            if (!string.IsNullOrWhiteSpace(value.DistanceFromAirport))
            {
                output.Append(GetSpanString("Distance from airport: ", value.DistanceFromAirport));
            }

            // Transfer lines are appended unconditionally, using display text the view model has
            // already prepared.
            output.Append(GetSpanString("Transfer from airport: ", value.HasTransferFromAirportString));

            if (!string.IsNullOrWhiteSpace(value.DistanceFromRailway))
            {
                output.Append(GetSpanString("Distance from railway: ", value.DistanceFromRailway));
            }

            // newLine is false because this is always the final line.
            output.Append(GetSpanString("Transfer from railway: ", value.HasTransferFromRailwayString, false));

            return output;
        }

        private SpannableString GetSpanString(string title, string value, bool newLine = true)
        {
            var boldSpan = new StyleSpan(TypefaceStyle.Bold);
            // Titles already end in ": ", so the added space leaves two spaces before the value,
            // as in "Nearest airport:  " followed by the value.
            var incomeString = title + " " + value + (newLine ? System.Environment.NewLine : string.Empty);
            var incomeSpanString = new SpannableString(incomeString);
            // Bold runs from the value's first occurrence through the trailing newline. An empty
            // value makes IndexOf return 0, which bolds the whole line.
            var startValueIndex = incomeString.IndexOf(value);
            var endValueIndex = incomeString.Length;
            incomeSpanString.SetSpan(boldSpan, startValueIndex, endValueIndex, SpanTypes.ExclusiveExclusive);
            return incomeSpanString;
        }
    }
}
