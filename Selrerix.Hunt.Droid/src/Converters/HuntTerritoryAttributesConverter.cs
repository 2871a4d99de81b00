/*
 * Renders territory attributes as "title value" lines with bold values. The fence type always
 * appears. The fenced area appears only for fenced territories, and the size, staff languages and
 * operating year appear when present. Only the year line omits its trailing newline.
 */
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Selrerix.EnumHelpers;
using Selrerix.Hunt.Domain.Territories;
using Selrerix.Hunt.ViewModels.HuntDetailsViewModels;
using Humanizer;
using MvvmCross.Converters;
using System;
using System.Globalization;
using System.Linq;

namespace Selrerix.Hunt.Droid.Converters
{
    public class HuntTerritoryAttributesConverter : MvxValueConverter<TerritoryAttributesViewModel, ISpannable>
    {
        protected override ISpannable Convert(TerritoryAttributesViewModel value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return new SpannableString("");
            }

            var output = new SpannableStringBuilder();

            // Humanizer turns the enum member into readable words.
            output.Append(GetSpanString("Fence type: ", value.FenceType.Humanize()));

            // A fenced area is shown only for FenceType.Fenced, even if the text is set for other
            // fence types.
            if(value.FenceType == FenceType.Fenced && !string.IsNullOrWhiteSpace(value.FencedArea))
            {
                output.Append(GetSpanString("Fenced area: ", value.FencedArea));
            }

            if(!string.IsNullOrWhiteSpace(value.TerritorySize))
            {
                output.Append(GetSpanString("Territory size: ", value.TerritorySize));
            }

            // The set flags are materialized once, so Any and Join share one enumeration. Join
            // uses each flag's ToString, not a humanized form.
            var languagesSpoken = value.LanguagesSpokenByStaff.ExtractFlags().ToList();
            if (languagesSpoken.Any())
            {
                output.Append(GetSpanString("Languages spoken by staff: ", string.Join(", ", languagesSpoken)));
            }

            if (value.YearOperatingSince != null)
            {
                // Only this line omits the newline. When the year is absent, the text ends with
                // the previous line's newline.
                output.Append(GetSpanString("Operating since: ", value.YearOperatingSince.ToString(), false));
            }

            return output;
        }

        private SpannableString GetSpanString(string title, string value, bool newLine = true)
        {
            var boldSpan = new StyleSpan(TypefaceStyle.Bold);
            var incomeString = title + " " + value + (newLine ? System.Environment.NewLine : string.Empty);
            var incomeSpanString = new SpannableString(incomeString);
            // Bold runs from the value's first occurrence through the newline, so the title stays
            // regular.
            var startValueIndex = incomeString.IndexOf(value);
            var endValueIndex = incomeString.Length;
            incomeSpanString.SetSpan(boldSpan, startValueIndex, endValueIndex, SpanTypes.ExclusiveExclusive);
            return incomeSpanString;
        }
    }
}
