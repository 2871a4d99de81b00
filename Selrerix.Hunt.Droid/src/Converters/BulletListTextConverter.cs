/*
 * Turns a multi-line string or any sequence into a bulleted Android spannable. Each line or item
 * becomes a SpannableString carrying a bullet span, and the entries are joined by newlines.
 * HuntDepositInfoConverter reuses this by passing a prepared list.
 */
using Android.Text;
using Android.Text.Style;
using Selrerix.Mobile.Droid.Infrastructure;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters;

public class BulletListTextConverter : MvxValueConverter
{
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Only a boxed true parameter forces bullets; any other parameter leaves a lone item
        // without one.
        var addBullet = parameter is true;
        SpannableString[]? spannables = null;

        if (value == null)
        {
            return new SpannableString(string.Empty);
        }

        if (value is string stringValue && !string.IsNullOrEmpty(stringValue))
        {
            // Splits on CRLF, CR and LF, so "a\r\nb\n\nc" gives three items; lines holding only
            // whitespace are removed.
            spannables = stringValue
                .Split(new[] { Environment.NewLine, "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries)
                .Where(l => !string.IsNullOrWhiteSpace(l))
                .Select(l => new SpannableString(l))
                .ToArray();
        }
        else if (value is System.Collections.IEnumerable enumerable)
        {
            spannables = enumerable
                .Cast<object>()
                .Select(x => x is SpannableString spannableString ? spannableString : new SpannableString(x.ToString()))
                .ToArray();
        }

        if (spannables == null || spannables.Length == 0)
        {
            return new SpannableString(string.Empty);
        }

        // A single item without forced bullets is returned as it is.
        if (spannables.Length == 1 && !addBullet)
        {
            return spannables[0];
        }

        var builder = new SpannableStringBuilder();

        foreach (var spannable in spannables)
        {
            builder.Append(
                spannable,
                new BulletSpan(8.DpToPx()),
                SpanTypes.ExclusiveExclusive);

            // A reference check against the last item keeps a trailing newline off the end.
            if (spannable != spannables.Last<SpannableString>())
            {
                builder.Append("\n");
            }
        }

        return builder;
    }
}
