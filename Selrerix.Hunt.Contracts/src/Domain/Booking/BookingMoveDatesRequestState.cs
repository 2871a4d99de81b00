namespace Selrerix.Hunt.Domain.Booking;

/// <summary>
/// There is no Confirmed member in this enum.
/// </summary>
public enum BookingMoveDatesRequestState
{
    /// <summary>
    ///     Request is waiting for confirmation from recipient (outfitter or hunter).
    /// </summary>
    Pending = 0,

    /// <summary>
    ///     Request is obsolete and cannot be confirmed.
    /// </summary>
    Obsolete = 1,

    /// <summary>
    ///     Request declined by recipient.
    /// </summary>
    Declined = 2
}
