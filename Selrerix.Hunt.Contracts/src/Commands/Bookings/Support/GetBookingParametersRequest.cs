/*
 * Fetches a booking's parameters. The reply reuses NewBookingParametersDto but redeclares Hunter
 * as a BookingHunterDto.
 */
using Selrerix.Hunt.Dto.Bookings;

namespace Selrerix.Hunt.Commands.Bookings.Support;

public class GetBookingParametersRequest : ISelrerixRequest<GetBookingParametersResponse>
{
    public string BookingPublicId { get; private set; } = null!;

    public void Extend(string bookingPublicId) => 
        BookingPublicId = bookingPublicId;
}

public class GetBookingParametersResponse : NewBookingParametersDto, ISelrerixResponse
{
    /// <summary>
    /// The new modifier hides the inherited Hunter, so code that reads through the base type sees
    /// the base member instead.
    /// </summary>
    public new BookingHunterDto Hunter { get; set; } = null!;
}
