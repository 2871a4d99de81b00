/*
 * Tracks a booking's money in parallel deposit and final-payment fields. These cover billed
 * amounts and due dates; whether, when and how much the hunter paid; and payout flags, expected
 * and paid amounts, and dates.
 */
namespace Selrerix.Hunt.Dto.Bookings;

public class BookingPaymentStructureDto
{
    public decimal TotalBilledWithDiscountAmount { get; set; }
    public decimal SubtotalBilledWithDiscountAmount { get; set; }
    public decimal TotalBilledAmount { get; set; }


    public decimal DepositBilledAmount { get; set; }
    public decimal FinalPaymentBilledAmount { get; set; }


    public DateTime? PayDepositTill { get; set; }
    public DateTime? PayFinalPaymentTill { get; set; }


    public bool DepositIsPaid { get; set; }
    public bool FinalPaymentIsPaid { get; set; }


    public decimal DepositPaidAmount { get; set; }
    public decimal FinalPaymentPaidAmount { get; set; }


    public DateTime? DepositDate { get; set; }
    public DateTime? FinalPaymentDate { get; set; }


    public bool DepositPayoutIsPaid { get; set; }
    public bool FinalPaymentPayoutIsPaid { get; set; }

    public decimal DepositPayoutExpectedAmount { get; set;}
    public decimal FinalPaymentPayoutExpectedAmount { get; set;}

    public decimal DepositPayoutPaidAmount { get; set; }
    public decimal FinalPaymentPayoutPaidAmount { get; set; }

    public DateTime? DepositPayoutDate { get; set; }
    public DateTime? FinalPaymentPayoutDate { get; set; }
    /// <summary>
    /// The promo-code discount appears twice: once in the tour's currency and once in the promo
    /// code's own currency.
    /// </summary>
    public decimal PromoCodeDiscountInTourCurrency { get; set; }
    public decimal PromoCodeDiscountInPromoCurrency{ get; set; }
    public string? Cancellation { get; set; }
}
