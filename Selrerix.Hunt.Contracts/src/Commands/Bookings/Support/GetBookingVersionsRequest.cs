/*
 * Pages through a booking's versions. The reply adds nothing to a PagedResponse of
 * BookingVersionDto beyond marking it as a response.
 */
namespace Selrerix.Hunt.Commands.Bookings.Support;

public class GetBookingVersionsRequest : ISelrerixRequest<GetBookingVersionsResponse>, IPagedRequest
{
    public string BookingPublicId { get; private set; } = null!;

    public int? PageIndex { get; set; }
    public int? PageSize { get; set; }

    public void Extend(string bookingPublicId) =>
        BookingPublicId = bookingPublicId;
}

public class GetBookingVersionsResponse : PagedResponse<Dto.Bookings.BookingVersionDto>, ISelrerixResponse
{
}
