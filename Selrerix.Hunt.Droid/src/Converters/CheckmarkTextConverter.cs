/*
 * Prefixes the bound string with a check-mark HTML entity and parses the result as legacy-mode
 * HTML into a span.
 */
using Android.Text;
using AndroidX.Core.Text;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters;

public class CheckmarkTextConverter : MvxValueConverter<string, ISpanned>
{
    protected override ISpanned Convert(string value, Type targetType, object parameter, CultureInfo culture)
    {
        return HtmlCompat.FromHtml($"&#x2714; {value}", HtmlCompat.FromHtmlModeLegacy);
    }
}
