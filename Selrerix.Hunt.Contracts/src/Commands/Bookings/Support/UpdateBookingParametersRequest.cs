/*
 * Updates a booking's parameters. The request body is NewBookingParametersDto itself, with the
 * booking id and user added by Extend.
 */
using Selrerix.Hunt.Dto.Bookings;

namespace Selrerix.Hunt.Commands.Bookings.Support;

public class UpdateBookingParametersRequest : NewBookingParametersDto, ISelrerixRequest<VoidResponse>
{
    public string BookingPublicId { get; private set; } = null!;

    public IUserInfo User { get; private set; } = null!;

    /// <summary>
    /// Nullable, so omitting it leaves the email choice unset.
    /// </summary>
    public bool? SendClientEmails { get; set; }

    public void Extend(string bookingPublicId, IUserInfo user)
    {
        BookingPublicId = bookingPublicId;
        User = user;
    }
}
