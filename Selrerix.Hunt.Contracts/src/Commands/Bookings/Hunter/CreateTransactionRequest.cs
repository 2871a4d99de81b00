/*
 * Asks for a payment transaction on a booking and is answered by a CreateTransactionResponse. The
 * whole class is marked obsolete, so any use raises a compiler warning that points to a different
 * transactions route.
 */
using Selrerix.Hunt.Domain.Booking;
using Selrerix.Hunt.Domain.Transactions;
using System;

namespace Selrerix.Hunt.Commands.Bookings.Hunter;

[Obsolete("2023-04-10 Use /fin/transactions/* instead")]
public class CreateTransactionRequest : ISelrerixRequest<CreateTransactionResponse>
{
    public string BookingPublicId { get; private set; } = null!;

    public IUserInfo User { get; private set; } = null!;

    public string? Key { get; set; }
    public PaymentType PaymentType { get; set; }
    public PaymentPlatform PaymentPlatform { get; set; }

    public void Extend(string bookingPublicId, IUserInfo user)
    {
        BookingPublicId = bookingPublicId;
        User = user;
    }
}
