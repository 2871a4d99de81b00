/*
 * Shows when a chat's last message was sent. The value is converted to local time and then
 * formatted by the ToChatString extension. ToLocalTime treats a value of Unspecified kind as UTC.
 */
using Selrerix.Hunt.Infrastructure;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Selrerix.Hunt.Droid.Converters
{
    public class LastMessageDateConverter : MvxValueConverter<DateTime, string>
    {
        protected override string Convert(DateTime value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.ToLocalTime().ToChatString();
        }
    }
}
