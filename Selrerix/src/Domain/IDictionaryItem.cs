namespace Selrerix.Domain;

/// <summary>
/// Represents item from any reference data dictionary
/// </summary>
public interface IDictionaryItem
{
    /// <summary>
    /// Id and Name are read-only; SearchName is kept separate from Name.
    /// </summary>
    int Id { get; }
    string Name { get; }
    string SearchName { get; }
}
