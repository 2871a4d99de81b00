/*
 * Obsolete reply to the transaction request. The two Stripe session fields are nullable, so either
 * can come back null.
 */
using System;

namespace Selrerix.Hunt.Commands.Bookings.Hunter;

[Obsolete("2023-04-10 Use /fin/transactions/* instead")]
public class CreateTransactionResponse : ISelrerixResponse
{
    public string Id { get; set; } = null!;

    public string ReturnUrl { get; set; } = null!;

    public string? StripeSessionId { get; set; } = null!;

    public string? StripeSessionUrl { get; set; } = null!;
}
