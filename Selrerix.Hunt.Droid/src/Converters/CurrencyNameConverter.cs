/*
 * Converts a Currency to its ISO 4217 three-letter code and parses such a code back into a
 * Currency, so an editable currency field can bind both ways.
 */
using System.Runtime;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters;

public class CurrencyNameConverter : MvxValueConverter<Currency, string>
{
    protected override string Convert(Currency value, Type targetType, object parameter, CultureInfo culture)
    {
        return value.GetIso4217Alpha3Code();
    }

    protected override Currency ConvertBack(string value, Type targetType, object parameter, CultureInfo culture)
    {
        return value.ParseCurrencyIso4217Alpha3Code().Value;
    }
}
