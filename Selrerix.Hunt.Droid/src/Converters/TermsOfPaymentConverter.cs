/*
 * Turns a payment terms view model into bullet list text by building a list of lines for the
 * deposit, its deadline when set, and the final payment, then passing that list to the base
 * BulletListTextConverter. Input of any other type is passed to the base as null.
 */
using Selrerix.EnumHelpers;
using Selrerix.Hunt.ViewModels.HuntDetailsViewModels;
using System.Collections.Generic;
using System.Globalization;
using Humanizer;

namespace Selrerix.Hunt.Droid.Converters
{
    public class TermsOfPaymentConverter : BulletListTextConverter
    {
        public override object Convert(object value,
                                 System.Type targetType,
                                        object parameter,
                                        CultureInfo culture)
        {
            if (!(value is TermsOfPaymentViewModel termsOfPayment)) return base.Convert(null, targetType, parameter, culture);

            var list = new List<string>();
            // Percentage deposits show the amount followed by the lower-cased deposit type name,
            // and fixed sums show the currency and an N0-formatted amount; the no-deposit case
            // shows only the type's display name.
            if (termsOfPayment.DepositType != Domain.Hunts.DepositType.NoDeposit)
            {
                if (termsOfPayment.DepositType != Domain.Hunts.DepositType.FixedSum)
                {
                    list.Add($"Deposit: {termsOfPayment.DepositAmount}% {termsOfPayment.DepositType.DisplayName().ToLower()}");
                }
                else
                {
                    list.Add($"Deposit: {termsOfPayment.Currency.DisplayName()}{termsOfPayment.DepositAmount:N0}");
                }

                if (termsOfPayment.DepositDeadlineInDaysAfterBooking != null)
                {
                    // For example, a deadline of 1 gives "Deposit deadline: 1 day after booking",
                    // and 7 gives "7 days".
                    list.Add($"Deposit deadline: {"day".ToQuantity(termsOfPayment.DepositDeadlineInDaysAfterBooking.Value)} after booking");
                }

            }
            else
            {
                list.Add(termsOfPayment.DepositType.DisplayName());
            }

            if (termsOfPayment.FinalPaymentPeriod != Domain.Hunts.FinalPaymentPeriod.Onsite)
            {
                // Any period other than onsite reads FinalPaymentDeadlineInDays.Value, so the
                // deadline must be set for those periods or this throws.
                list.Add($"Final payment: {"day".ToQuantity(termsOfPayment.FinalPaymentDeadlineInDays.Value)} {termsOfPayment.FinalPaymentPeriod.DisplayName().ToLower()}");
            }
            else
            {
                list.Add($"Final payment: {termsOfPayment.FinalPaymentPeriod.DisplayName().ToLower()}");
            }


            return base.Convert(list, targetType, parameter, culture);
        }

    }
}
