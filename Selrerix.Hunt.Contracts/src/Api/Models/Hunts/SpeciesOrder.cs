namespace Selrerix.Hunt.Api.Models.Hunts;

/// <summary>
/// Вид охоты и его желаемое количество.
/// </summary>
public class SpeciesOrder
{
    /// <summary>
    /// Ид записи о виде, связанном с туром.
    /// </summary>
    public int TourSpeciesId { get; set; }

    /// <summary>
    /// Количество желаемых животных или пучков работ.
    /// </summary>
    public int Count { get; set; }
}
