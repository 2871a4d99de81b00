/*
 * Converts a nullable decimal to and from the text of an edit field; empty or unparsable text
 * becomes null.
 */
using System;
using System.Globalization;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters
{
    public class PriceEditConverter : MvxValueConverter<decimal?, string>
    {
        protected override string Convert(decimal? value, System.Type targetType, object parameter, CultureInfo culture)
        {
            if(value == null) return null;

            return value.Value.ToString();
        }

        protected override decimal? ConvertBack(string value, System.Type targetType, object parameter, CultureInfo culture)
        {
            if(String.IsNullOrWhiteSpace(value)) return null;

            // Parsing uses the current culture's number format rather than the culture argument,
            // so the decimal separator follows device settings.
            return Decimal.TryParse(value, out decimal result) ? result : (decimal?)null;
        }
    }
}
