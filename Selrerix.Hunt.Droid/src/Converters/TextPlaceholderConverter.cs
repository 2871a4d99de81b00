/*
 * Shows the value unless it is null, empty or whitespace, in which case the converter parameter's
 * text is shown, so a parameter is then required.
 */
using System.Globalization;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters
{
    public class TextPlaceholderConverter : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, System.Type targetType, object parameter, CultureInfo culture)
        {
            if(!string.IsNullOrWhiteSpace(value)) return value;

            return parameter.ToString();
        }
    }
}
