namespace Selrerix.Hunt.Api.Models.Bookings;

/// <summary>
/// Информация об одном виде животных, забронированном в туре.
/// </summary>
public class BookedSpecies
{
    /// <summary>
    /// Название вида.
    /// </summary>
    public string Name { get; set; }
    
    /// <summary>
    /// Количество особей, которое охотник собирается добыть.
    /// </summary>
    public int Count { get; set; }
}
