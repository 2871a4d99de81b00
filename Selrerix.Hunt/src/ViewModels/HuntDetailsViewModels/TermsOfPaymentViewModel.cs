/*
 * Holds a hunt's payment terms for the details screen as a fixed set of values: each property has
 * a private setter and gets its argument once in the constructor, with no checks or conversion, so
 * the terms cannot be changed from outside after construction.
 */
using Selrerix.Hunt.Domain.Outfitter;
using Selrerix.Hunt.Domain.Hunts;

namespace Selrerix.Hunt.ViewModels.HuntDetailsViewModels
{
    public class TermsOfPaymentViewModel
    {
        public Currency Currency { get; private set; }

        public DepositType DepositType { get; private set; }
        
        public int DepositAmount { get; private set; }
        
        /// <summary>
        /// Nullable, so a missing deadline stays null instead of becoming zero, and whatever
        /// displays it has to handle the null case.
        /// </summary>
        public int? DepositDeadlineInDaysAfterBooking { get; private set; }

        public FinalPaymentPeriod FinalPaymentPeriod { get; private set; }
        
        public int? FinalPaymentDeadlineInDays { get; private set; }
        
        public bool OnlinePaymentsEnabled { get; private set; }

        /// <summary>
        /// Either method set may be null regardless of OnlinePaymentsEnabled; the constructor does
        /// not tie these values together.
        /// </summary>
        public PaymentMethods? DepositPaymentMethods { get; private set; }
        
        public PaymentMethods? FinalPaymentMethods { get; private set; }

        public TermsOfPaymentViewModel(Currency currency, DepositType depositType, int depositAmount, 
            int? depositDeadlineInDaysAfterBooking, FinalPaymentPeriod finalPaymentPeriod, 
            int? finalPaymentDeadlineInDays, bool onlinePaymentsEnabled, 
            PaymentMethods? depositPaymentMethods, PaymentMethods? finalPaymentMethods)
        {
            Currency = currency;
            DepositType = depositType;
            DepositAmount = depositAmount;
            DepositDeadlineInDaysAfterBooking = depositDeadlineInDaysAfterBooking;
            FinalPaymentPeriod = finalPaymentPeriod;
            FinalPaymentDeadlineInDays = finalPaymentDeadlineInDays;
            OnlinePaymentsEnabled = onlinePaymentsEnabled;
            DepositPaymentMethods = depositPaymentMethods;
            FinalPaymentMethods = finalPaymentMethods;
        }
    }
}
