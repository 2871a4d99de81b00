/*
 * Lists a user's bookings one page at a time. Only the user name comes through Extend; the paging
 * values, state filter and upcoming flag are nullable and may be left unset.
 */
using Selrerix.Hunt.Domain.Booking;
using Selrerix.Hunt.Dto.Bookings;
using System.Collections.Generic;

namespace Selrerix.Hunt.Commands.Bookings.Hunter;

public class GetBookingsRequest : ISelrerixRequest<GetBookingsResponse>, IPagedRequest
{
    public string UserName { get; private set; } = null!;

    public int? PageIndex { get; set; }
    public int? PageSize { get; set; }

    public IList<BookingState>? States { get; set; }

    public bool? UpcomingOnly { get; set; }

    public void Extend(string userName)
    {
        UserName = userName;
    }
}
