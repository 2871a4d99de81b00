using System;
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Domain.Transactions
{
    /// <summary>
    /// Values are stored, so obsolete members stay to keep old records readable and their numbers
    /// are never reused.
    /// </summary>
    public enum PaymentType
    {
        /// <summary>
        /// All money paied for booking.
        /// Created on booking registration.
        /// </summary>
        [Obsolete("Pay several payments in one transction")]
        FullPayment = 1,

        /// <summary>
        /// Deposit (depreciated, use only for registered test organization)
        /// Created on transition from on hold, if deposit portion is setup.
        /// </summary>
        [Display(Name = "Deposit")]
        Deposit = 2,

        /// <summary>
        /// Marks that final payment is due.
        /// Created when booking registration is cancelled for booking with depreciated deposit
        /// </summary>
        [Display(Name = "Final payment")]
        FinalPayment = 3,

        /// <summary>
        /// SELRERIX Commissions for transaction
        /// </summary>
        [Obsolete("Pay several payments in one transction")]
        FullSelrerixCommission = 4,

        /// <summary>
        /// SELRERIX Commissions for transaction
        /// </summary>
        [Display(Name = "Deposit SELRERIX commission")]
        DepositSelrerixCommission = 5,

        /// <summary>
        /// SELRERIX Commissions for transaction
        /// </summary>
        [Display(Name = "Final payment SELRERIX commission")]
        FinalPaymentSelrerixCommission = 6,

        /// <summary>
        /// Money paied for booking.
        /// Created on booking registration.
        /// </summary>
        [Obsolete("Pay several payments in one transction")]
        FullPayout = 7,

        /// <summary>
        /// Deposit (depreciated, use only for registered test organization)
        /// Created on transition from on hold, if deposit portion is setup.
        /// </summary>
        [Display(Name = "Deposit payout")]
        DepositPayout = 8,

        /// <summary>
        /// Marks that final payment is due.
        /// Created when booking registration is cancelled for booking with depreciated deposit
        /// </summary>
        [Display(Name = "Final payment payout")]
        FinalPaymentPayout = 9,

        /// <summary>
        /// Case of pay with gift card
        /// </summary>
        [Display(Name = "Gift Card")]
        GiftCard = 10,

        /// <summary>
        /// Custom invoice without booking.
        /// </summary>
        [Display(Name = "SELRERIX Invoice")]
        CustomInvoice = 11,

        // The names the app reads, joined to the commissions and payouts above.
        CommissionDeposit = DepositSelrerixCommission, HunterToOutfitterCommissionDeposit = DepositSelrerixCommission,
        CommissionFinalPayment = FinalPaymentSelrerixCommission, HunterToOutfitterCommissionFinalPayment = FinalPaymentSelrerixCommission,
        OutfitterPayoutDeposit = DepositPayout, OutfitterToHunterCommissionDepositPayout = DepositPayout,
        OutfitterPayoutFinalPayment = FinalPaymentPayout, OutfitterToHunterCommissionFinalPaymentPayout = FinalPaymentPayout,
    }
}
