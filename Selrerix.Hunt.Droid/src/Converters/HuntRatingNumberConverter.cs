/*
 * Halves a rating for display and doubles it back, so a bound control shows half the stored value.
 * For example, 8 becomes 4.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Selrerix.Hunt.Droid.Converters
{
    public class HuntRatingNumberConverter : MvxValueConverter<double, double>
    {
        protected override double Convert(double value, Type targetType, object parameter, CultureInfo culture)
        {
            return value / 2;
        }

        /// <summary>
        /// Reverses Convert so two-way bindings store the stored scale again. For example, 4
        /// returns to 8.
        /// </summary>
        protected override double ConvertBack(double value, Type targetType, object parameter, CultureInfo culture)
        {
            return value * 2;
        }
    }
}
