/*
 * Formats a nullable DateTime for display. A binding parameter is used as a .NET format string;
 * without one, the default current-culture format applies. Null stays null.
 */
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters;

public class DateConverter : MvxValueConverter<DateTime?, string>
{
    protected override string Convert(DateTime? value, Type targetType, object parameter, CultureInfo culture)
    {
        if (!value.HasValue)
        {
            return null;
        }

        var dateTimeValue = value.Value;
        var dateTimeFormat = parameter?.ToString();

        if (dateTimeFormat != null)
        {
            return dateTimeValue.ToString(dateTimeFormat);
        }

        return dateTimeValue.ToString();
    }
}
