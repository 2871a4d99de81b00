/*
 * Regular is 1 and Referral is 2; zero matches neither.
 */
namespace Selrerix.Hunt.Domain.Booking;

public enum BookingType
{
    Regular = 1,
    Referral = 2
}
