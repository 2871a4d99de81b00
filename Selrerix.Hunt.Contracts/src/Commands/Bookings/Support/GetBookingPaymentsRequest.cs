/*
 * Fetches a booking's payment breakdown. The reply gives the outfitter email and, for both the
 * deposit and the final payment, separate payment, commission and payout entries.
 */
using Selrerix.Hunt.Dto.Finance;

namespace Selrerix.Hunt.Commands.Bookings.Support;

public class GetBookingPaymentsRequest : ISelrerixRequest<GetBookingPaymentsResponse>
{
    public string BookingPublicId { get; private set; } = null!;

    public void Extend(string bookingPublicId) =>
        BookingPublicId = bookingPublicId;
}

public class GetBookingPaymentsResponse : ISelrerixResponse
{
    public string OutfitterEmail { get; set; } = null!;

    public PaymentSupportDto Deposit { get; set; } = null!;

    public PaymentSupportDto DepositCommission { get; set; } = null!;

    public PaymentSupportDto DepositPayout { get; set; } = null!;

    public PaymentSupportDto FinalPayment { get; set; } = null!;

    public PaymentSupportDto FinalPaymentCommission { get; set; } = null!;

    public PaymentSupportDto FinalPaymentPayout { get; set; } = null!;
    
    /// <summary>
    /// Plain decimals, so these client amounts read 0 rather than null when unset.
    /// </summary>
    public decimal ClientDeposit { get; set; }

    public decimal ClientFinalPayment { get; set; }
}
