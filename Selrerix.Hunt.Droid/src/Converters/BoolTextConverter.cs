/*
 * Shows a boolean as the word "Yes" for true and "No" for false.
 */
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters;

public class BoolTextConverter : MvxValueConverter<bool, string>
{
    protected override string Convert(bool value, Type targetType, object parameter, CultureInfo culture)
    {
        return value ? "Yes" : "No";
    }
}
