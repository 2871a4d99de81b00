/*
 * Formats a payment info as the currency and amount, followed by either an "Until" date in d MMM
 * yyyy form or "(Onsite)" when no date is set; a null view model yields an empty string.
 */
using System.Globalization;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters
{
    public class PaymentInfoTextConverter : MvxValueConverter<PaymentInfoViewModel, string>
    {
        protected override string Convert(PaymentInfoViewModel value, System.Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return string.Empty;

            var valueToFormat = $"{value.Currency}{value.Amount}";

            if (value.Date != null)
            {
                valueToFormat += $" (Until {value.Date.Value:d MMM yyyy})";
            }
            else
            {
                valueToFormat += " (Onsite)";
            }

            return valueToFormat;
        }
    }
}
