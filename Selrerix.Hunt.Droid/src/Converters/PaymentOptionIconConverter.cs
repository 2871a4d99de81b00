/*
 * Picks the drawable resource id for a payment method's icon.
 */
using System.Globalization;
using Selrerix.Finance;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters
{
    public class PaymentOptionIconConverter : MvxValueConverter<PaymentMethod, int>
    {
        protected override int Convert(PaymentMethod value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // Any other payment method returns -1 rather than a drawable id; the background
            // binding in this code maps -1 to a transparent background.
            return value switch
            {
                PaymentMethod.Card => Resource.Drawable.ic_payment_card,
                PaymentMethod.BankTransfer => Resource.Drawable.ic_payment_directransfer,
                PaymentMethod.ACH => Resource.Drawable.ic_payment_account,
                PaymentMethod.Cash => Resource.Drawable.ic_payment_cash,
                _ => -1
            };
        }
    }
}
