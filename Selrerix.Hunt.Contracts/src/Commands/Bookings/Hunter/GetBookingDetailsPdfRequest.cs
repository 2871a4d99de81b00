/*
 * Requests a booking's details as a file. The reply type, GetBookingDetailsPdfResponse, adds
 * nothing to FileResponse beyond marking it as a response.
 */
using System.Collections.Generic;

namespace Selrerix.Hunt.Commands.Bookings.Hunter;

public class GetBookingDetailsPdfRequest : ISelrerixRequest<GetBookingDetailsPdfResponse>
{
    public string BookingPublicId { get; private set; } = null!;

    public string OptionalUserName { get; private set; } = null!;

    public ISet<string> UserRoles { get; private set; } = null!;

    public string? Key { get; set; }

    /// <summary>
    /// Stores the caller's role set by reference, so later changes to that set are visible through
    /// UserRoles.
    /// </summary>
    public void Extend(string bookingPublicId, string optionalUserName, ISet<string> userRoles)
    {
        BookingPublicId = bookingPublicId;
        OptionalUserName = optionalUserName;
        UserRoles = userRoles;
    }
}

public class GetBookingDetailsPdfResponse : FileResponse, ISelrerixResponse
{
}
