/*
 * Gives a booking's outfitter contact details, photo and nested financial details. The financial
 * details hold payment methods with free-text alternatives, bank and PayPal requisites, and an
 * online-payment flag.
 */
using Selrerix.Hunt.Domain.Outfitter;

namespace Selrerix.Hunt.Dto.Bookings;

public class BookingOutfitterDto
{
    public string CompanyName { get; set; }
    public string ContactName { get; set; }
    public string PhoneNumber { get; set; }

    public string? StaffMemberDetails { get; set; }
    public string Email { get; set; }
    public ImageV2Dto Photo { get; set; }
    public FinancialDetailsDto FinancialDetails { get; set; }

    #region Obsolete DTO properties

    /// <summary>
    /// The obsolete block repeats values now held in FinancialDetailsDto. OnlinePaymentsEnabled is
    /// a plain bool here but nullable there, so an unset value reads as false here.
    /// </summary>
    [Obsolete("2024-07-12")]
    public string? BankDetailsRequisites { get; set; }

    [Obsolete("2024-07-12")]
    public bool OnlinePaymentsEnabled { get; set; }

    [Obsolete("2024-07-12")]
    public PaymentMethods? DepositPaymentMethods { get; set; }

    [Obsolete("2024-07-12")]
    public PaymentMethods? FinalPaymentMethods { get; set; }

    /// <summary>
    /// Obsolete in favor of <see cref="Photo"/>
    /// </summary>
    [Obsolete("2024-07-12")]
    public string? StaffMemberPhotoImageUri { get; set; }

    #endregion

    public class FinancialDetailsDto
    {
        public PaymentMethods? DepositPaymentMethods { get; set; }
        public string? OtherDepositPaymentMethods { get; set; }
        
        public PaymentMethods? FinalPaymentMethods { get; set; }
        public string? OtherFinalPaymentMethods { get; set; }
        
        public string? BankRequisites { get; set; }
        public string? PaypalRequisites { get; set; }
        public bool? OnlinePaymentsEnabled { get; set; }
    }
}
