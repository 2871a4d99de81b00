/*
 * Shows a count, or "any" when the count is zero or negative. For example, 0 gives "any" and 3
 * gives "3".
 */
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Selrerix.Hunt.Droid.Converters
{
    public class OptionalCountConverter : MvxValueConverter<int, string>
    {
        protected override string Convert(int value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value <= 0)
            {
                return "any";
            }
            else
            {
                return value.ToString();
            }
        }
    }
}
