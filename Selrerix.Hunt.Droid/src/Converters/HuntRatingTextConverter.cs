/*
 * Formats a rating as text. Values below 10 get one decimal, so 7.5 reads "7.5", and 10 or above
 * gets none, so 10 reads "10" rather than "10.0".
 */
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Selrerix.Hunt.Droid.Converters
{
    public class HuntRatingTextConverter : MvxValueConverter<double, string>
    {
        private const double MaxRating = 10;

        protected override string Convert(double value, Type targetType, object parameter, CultureInfo culture)
        {
            return value < MaxRating ? value.ToString("N1") : value.ToString("N0");
        }
    }
}
