/*
 * Describes a hunt before it is booked: the hunt itself, an optional accommodation with a package
 * count and order, and a list of species orders.
 */
using System.Collections.Generic;
using Selrerix.Hunt.Dto.Accommodations;
using Selrerix.Hunt.Dto.Bookings;

namespace Selrerix.Hunt.Commands.Bookings;

public sealed class GetPreBookDetailsResponse : ISelrerixResponse
{
	public int HuntId { get; set; }

	public BookingHuntDto Hunt { get; set; } = default!;

	public AccommodationItemDto? Accommodation { get; set; }

	public int? NumberOfPackages { get; set; }

	public BookingAccommodationOrderDto? AccommodationOrder { get; set; }

	/// <summary>
	/// This list starts as null through default!, so it stays null until the producer assigns one.
	/// </summary>
	public IList<BookingSpeciesOrderDto> SpeciesOrder { get; set; } = default!;
}
