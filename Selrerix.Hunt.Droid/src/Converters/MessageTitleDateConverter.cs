/*
 * Formats a message header date in local time. Dates in the current year show month and day, older
 * ones show day, month name and year, and null yields an empty string.
 */
using Selrerix.Hunt.Infrastructure;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Selrerix.Hunt.Droid.Converters
{
    public class MessageTitleDateConverter : MvxValueConverter<DateTime?, string>
    {
        protected override string Convert(DateTime? value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }

            var dateTime = value.Value.ToLocalTime();

            // The comparison uses the local current year, so a message from last December shows
            // its year in January.
            if (dateTime.Year == DateTime.Now.Year)
            {
                return dateTime.ToString("M");
            }

            return dateTime.ToString("dd MMMMM yyyy");
        }
    }
}
