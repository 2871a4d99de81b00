namespace Selrerix.Hunt.Domain.Calendar;

/// <summary>
/// Zero means no lock.
/// </summary>
public enum CalendarLockType
{
    None = 0,
    Territory = 1,
    Tour = 2,

    // The names the app reads, joined to the locks above.
    Block = Territory, BlockTerritory = Territory, ExternalBooking = Tour, NoBlock = None
}
