/*
 * Pages through the comments on a booking, which is keyed by BookingId rather than a public id.
 * Each reply Item holds an integer id, the message text, the sender and the creation time.
 */
using System;

namespace Selrerix.Hunt.Commands.Bookings.Support;

public class GetBookingCommentsRequest : ISelrerixRequest<GetBookingCommentsResponse>, IPagedRequest
{
    public string BookingId { get; private set; } = null!;

    public int? PageIndex { get; set; }
    public int? PageSize { get; set; }

    public void Extend(string bookingId) =>
        BookingId = bookingId;
}

public class GetBookingCommentsResponse : PagedResponse<GetBookingCommentsResponse.Item>, ISelrerixResponse
{
    public class Item
    {
        public int Id { get; set; }

        public string Message { get; set; } = null!;

        public string Sender { get; set; } = null!;

        public DateTime CreateDate { get; set; }
    }
}
