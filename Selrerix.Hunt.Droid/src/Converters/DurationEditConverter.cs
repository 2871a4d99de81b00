/*
 * Binds an optional whole-number duration to an edit field both ways. Null shows as no text, and
 * text that is blank or does not parse as an int goes back as null.
 */
using MvvmCross.Converters;
using System.Runtime;

namespace Selrerix.Hunt.Droid.Converters;

public class DurationEditConverter : MvxValueConverter<int?, string>
{
    protected override string Convert(int? value, Type targetType, object parameter, CultureInfo culture)
    {
        if (!value.HasValue)
        {
            return null;
        }

        return value.Value.ToString();
    }

    protected override int? ConvertBack(string value, Type targetType, object parameter, CultureInfo culture)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return null;
        }

        if (int.TryParse(value, out var result))
        {
            return result;
        }

        return null;
    }
}
