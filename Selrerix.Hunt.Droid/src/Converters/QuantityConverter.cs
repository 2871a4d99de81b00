/*
 * Uses Humanizer to pair a count with the word given as the converter parameter, pluralized to
 * match; for example, parameter "day" and 3 give "3 days".
 */
using System.Globalization;
using Humanizer;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters
{
    public class QuantityConverter : MvxValueConverter<int, string>
    {
        protected override string Convert(int value, System.Type targetType, object parameter, CultureInfo culture)
        {
            return parameter.ToString().ToQuantity(value, ShowQuantityAs.Numeric);
        }
    }
}
