/*
 * Requests one booking by its public id, which only Extend can set.
 */
namespace Selrerix.Hunt.Commands.Bookings.Support;

public sealed class GetBookingRequest : ISelrerixRequest<GetBookingResponse>
{
	public string PublicId { get; private set; } = default!;

	public void Extend(string publicId)
	{
		PublicId = publicId;
	}
}
