/*
 * Adds no members to PaymentDto; it exists as a separate type for the hunter's final payment.
 */
using Selrerix.Hunt.Dto.Finance;

namespace Selrerix.Hunt.Dto.Bookings;

public class HunterFinalPaymentDto : PaymentDto
{
}
