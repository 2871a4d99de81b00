using System;

namespace Selrerix.Hunt.Domain.Customer;

/// <summary>
/// Bit flags; a customer can have several sources. Example: Booking combined with Registration
/// gives 9.
/// </summary>
[Flags]
public enum CustomerSource
{
    // Please make sure the output of AspMvcHelper.GetCustomerSources is up to date
    Booking = 1 << 0,
    ExternalBooking = 1 << 1,
    HoheJagd = 1 << 2,
    Registration = 1 << 3,
    AskQuestion = 1 << 4,
    TourQuestion = 1 << 5,
    Subscribe = 1 << 6,
    ExternalReview = 1 << 7,
    FellowHunter = 1 << 8,
    ReferralBooking = 1 << 9,
    GiftCardRecipient = 1 << 10,
    OutfitterVoucher = 1 << 11
}
