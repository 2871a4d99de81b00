/*
 * Shows a message's send time converted to local time. A null value shows nothing.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Selrerix.Hunt.Droid.Converters
{
    public class MessageSendTimeConverter : MvxValueConverter<DateTime?, string>
    {
        protected override string Convert(DateTime? value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }

            // Holds the full local date and time despite its name. Only the time part is
            // formatted, using the current culture's short time pattern.
            var hours = value.Value.ToLocalTime();

            return $"{hours.ToShortTimeString()}";
        }
    }
}
