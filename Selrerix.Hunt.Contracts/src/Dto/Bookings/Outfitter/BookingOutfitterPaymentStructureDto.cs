/*
 * Extends the booking payment structure with the hunter's paid and outstanding amounts. It also
 * adds deposit and final-payment commission flags, amounts, dates and expected amounts, plus a
 * CombinedCommissionPayment flag.
 */
namespace Selrerix.Hunt.Dto.Bookings.Outfitter;

public class BookingOutfitterPaymentStructureDto : BookingPaymentStructureDto
{
    public decimal HunterPaidAmount { get; set; }
    public decimal HunterOutstandingAmount { get; set; }

    public bool CombinedCommissionPayment { get; set; }
    public bool DepositCommissionIsPaid { get; set; }
    public bool FinalPaymentCommissionIsPaid { get; set; }

    public decimal DepositCommissionAmount { get; set; }
    public decimal FinalPaymentCommissionAmount { get; set; }

    public DateTime? DepositCommissionDate { get; set; }
    public DateTime? FinalPaymentCommissionDate { get; set; }

    public decimal DepositCommissionExpectedAmount { get; set; }
    public decimal FinalPaymentCommissionExpectedAmount { get; set; }
}
