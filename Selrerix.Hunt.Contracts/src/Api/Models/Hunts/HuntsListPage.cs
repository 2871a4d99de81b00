namespace Selrerix.Hunt.Api.Models.Hunts;

/// <summary>
/// Страница со списком охот.
/// </summary>
public class HuntsListPage: LongListPage<HuntSearchResult>
{
    /// <summary>
    /// Признак полного отсутствия совпадений в результате поиска.
    /// </summary>
    public bool NoMatches { get; set; }
}
