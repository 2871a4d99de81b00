/*
 * Joins strings into one line using the converter parameter's text as the separator, or ", " when
 * no parameter is given; a null or empty list gives an empty string.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters
{
    public class StringJoinConverter : MvxValueConverter<IEnumerable<string>, string>
    {
        protected override string Convert(IEnumerable<string> value, System.Type targetType, object parameter, CultureInfo culture)
        {
            if(value == null || !value.Any()) return string.Empty;

            var separator = parameter?.ToString() ?? ", ";
            return string.Join(separator, value);
        }
    }
}
