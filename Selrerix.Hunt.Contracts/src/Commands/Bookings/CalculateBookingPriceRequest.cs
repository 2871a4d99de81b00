/*
 * Carries the new-booking parameters plus an optional user name, which the client can send or
 * Extend can set, to ask for a price calculation.
 */
using Selrerix.Hunt.Dto.Bookings;

namespace Selrerix.Hunt.Commands.Bookings
{
	public sealed class CalculateBookingPriceRequest : NewBookingParametersDto, ISelrerixRequest<CalculateBookingPriceResponse>
	{
		public string? OptionalUserName { get; set; }

		public void Extend(string? optionalUserName)
		{
			OptionalUserName = optionalUserName;
		}
	}
}
