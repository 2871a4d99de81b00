/*
 * Pending is zero, so an unset request state reads Pending.
 */
namespace Selrerix.Hunt.Domain.Booking;

public enum BookingCancellationRequestState
{
    Pending = 0,
    Confirmed = 1,
    Declined = 2
}
