/*
 * Binds a Currency to the display name that EnumHelpers gives it, one way only.
 */
using Selrerix.EnumHelpers;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters;

public class CurrencySymbolConverter : MvxValueConverter<Currency, string>
{
    protected override string Convert(Currency value, Type targetType, object parameter, CultureInfo culture)
    {
        return value.DisplayName();
    }
}
