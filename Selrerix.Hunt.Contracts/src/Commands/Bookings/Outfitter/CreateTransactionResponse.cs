/*
 * Obsolete reply carrying the transaction id, a return URL, and an optional Stripe session id and
 * URL.
 */
using System;

namespace Selrerix.Hunt.Commands.Bookings.Outfitter;

[Obsolete("2023-04-10 Use /fin/transactions/* instead")]
public class CreateTransactionResponse : ISelrerixResponse
{
    public string Id { get; set; } = null!;

    public string ReturnUrl { get; set; } = null!;

    public string? StripeSessionId { get; set; } = null!;

    public string? StripeSessionUrl { get; set; } = null!;
}
