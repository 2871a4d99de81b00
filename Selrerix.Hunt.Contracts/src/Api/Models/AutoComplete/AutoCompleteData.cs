namespace Selrerix.Hunt.Api.Models.AutoComplete;

/// <summary>
/// Данные для автозавершения.
/// </summary>
public class AutoCompleteData
{
    /// <summary>
    /// Время последнего обновления.
    /// </summary>
    public DateTime UpdateDate { get; set; }

    /// <summary>
    /// Варианты мест.
    /// </summary>
    public IList<string> Destinations { get; set; }
    
    /// <summary>
    /// Варианты видов животных.
    /// </summary>
    public IList<string> Species { get; set; }
}
