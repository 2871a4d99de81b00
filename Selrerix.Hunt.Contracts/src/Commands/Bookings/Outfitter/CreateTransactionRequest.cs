/*
 * Obsolete outfitter request for a payment transaction on a booking. It matches the hunter-side
 * request except that the booking is named by BookingId, which Extend sets together with the user
 * info.
 */
using System;
using Selrerix.Hunt.Domain.Booking;
using Selrerix.Hunt.Domain.Transactions;

namespace Selrerix.Hunt.Commands.Bookings.Outfitter;

[Obsolete("2023-04-10 Use /fin/transactions/* instead")]
public class CreateTransactionRequest : ISelrerixRequest<CreateTransactionResponse>
{
    public string BookingId { get; private set; } = null!;

    public IUserInfo User { get; private set; } = null!;

    public string? Key { get; set; }
    public PaymentType PaymentType { get; set; }
    public PaymentPlatform PaymentPlatform { get; set; }

    public void Extend(string bookingId, IUserInfo user)
    {
        BookingId = bookingId;
        User = user;
    }
}
