namespace Selrerix.Hunt.Domain.Booking;

/// <summary>
/// Zero means Hunter, so an unset value looks as if the hunter made the request.
/// </summary>
public enum BookingMoveDatesRequestAuthor
{
    /// <summary>
    ///     Request created by hunter.
    /// </summary>
    Hunter = 0,

    /// <summary>
    ///     Request created by outfitter.
    /// </summary>
    Outfitter = 1
}
