namespace Selrerix.Hunt.Api.Models.Bookings;

/// <summary>
/// Ответ созданного бронирования.
/// </summary>
public class CreateBookingResponse
{
    /// <summary>
    /// Номер брони.
    /// </summary>
    public string BookingId { get; set; }
    
    /// <summary>
    /// Ключ доступа к брони.
    /// </summary>
    public string Key { get; set; }
}
