/*
 * Renders a hunt's other information as "title value" lines with bold values: gun rental, whether
 * vaccination is required, and vaccination details when present.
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
    public class HuntOtherInfoConverter : MvxValueConverter<OtherInfoViewModel, ISpannable>
    {
        protected override ISpannable Convert(OtherInfoViewModel value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null gives an empty spannable rather than null.
            if (value == null)
            {
                return new SpannableString("");
            }

            var output = new SpannableStringBuilder();

            // Booleans are shown as "Yes" or "No".
            output.Append(GetSpanString("Gun rental: ", value.HasGunRental ? "Yes" : "No"));

            var isVaccinationDetailsAvailable = !string.IsNullOrWhiteSpace(value.VaccinationDetails);

            // The vaccination line ends with a newline only when a details line follows it. This
            // way the last line never carries a trailing newline.
            output.Append(GetSpanString("Vaccination required: ", value.IsVaccinationRequired ? "Yes" : "No", isVaccinationDetailsAvailable));

            if(!string.IsNullOrWhiteSpace(value.VaccinationDetails))
            {
                output.Append(GetSpanString("Vaccination details: ", value.VaccinationDetails, false));
            }

            return output;
        }

        private SpannableString GetSpanString(string title, string value, bool newLine = true)
        {
            var boldSpan = new StyleSpan(TypefaceStyle.Bold);
            // The title's ": " plus this space leaves two spaces before the value. Bold then runs
            // from the value's first occurrence through the newline.
            var incomeString = title + " " + value + (newLine ? System.Environment.NewLine : string.Empty);
            var incomeSpanString = new SpannableString(incomeString);
            var startValueIndex = incomeString.IndexOf(value);
            var endValueIndex = incomeString.Length;
            incomeSpanString.SetSpan(boldSpan, startValueIndex, endValueIndex, SpanTypes.ExclusiveExclusive);
            return incomeSpanString;
        }
    }
}
