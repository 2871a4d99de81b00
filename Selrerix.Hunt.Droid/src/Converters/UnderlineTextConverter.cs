/*
 * Wraps non-empty text in an underline span covering the whole string; null or empty text yields
 * null, so the target shows nothing.
 */
using System;
using System.Globalization;
using Android.Text;
using Android.Text.Style;
using Selrerix.ExternalTypeExtensions;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters
{
    public class UnderlineTextConverter : MvxValueConverter<string, ISpannable>
    {
        protected override ISpannable Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value == null || value.IsEmpty()) return null;

            var spannableString = new SpannableString(value);
            // Inclusive-inclusive boundaries make text later inserted at either end underlined as
            // well.
            spannableString.SetSpan(new UnderlineSpan(), 0, value.Length, SpanTypes.InclusiveInclusive);

            return spannableString;
        }
    }
}
