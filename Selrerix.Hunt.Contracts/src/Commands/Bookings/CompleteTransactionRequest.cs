/*
 * Marked obsolete. Carries a booking id, a transaction id and a user, all with private setters, so
 * Extend is the only way to fill them.
 */
using System;

namespace Selrerix.Hunt.Commands.Bookings;

[Obsolete("2023-04-10 Use /fin/transactions/* instead")]
public sealed class CompleteTransactionRequest : ISelrerixRequest<VoidResponse>
{
	public string BookingId { get; private set; } = default!;

	public string TransactionId { get; private set; } = default!;
		
	public IUserInfo User { get; private set; } = default!;

	/// <summary>
	/// Extend overwrites all three values together; until it runs, each holds null despite its
	/// non-nullable type.
	/// </summary>
	public void Extend(string bookingId, string transactionId, IUserInfo user)
	{
		BookingId = bookingId;
		TransactionId = transactionId;
		User = user;
	}
}
