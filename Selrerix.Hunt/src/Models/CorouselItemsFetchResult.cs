/*
 * One batch of carousel items together with the total count, so loaded items can be compared
 * against the total.
 */
using Selrerix.ExternalTypeExtensions;

namespace Selrerix.Hunt.Models;

public class CorouselItemsFetchResult<TItemViewModel>
{
    public IList<TItemViewModel> Items { get; set; }

    public int TotalCount { get; set; }

    public int ItemsCount => Items?.Count ?? 0;

    public bool IsEmpty => Items.IsEmpty();
    
    /// <summary>
    /// True only when Items is non-null and its count equals TotalCount; a null Items gives null ==
    /// TotalCount, which is false.
    /// </summary>
    public bool IsFull => Items?.Count == TotalCount;

    public bool NoMatches { get; set; }
}
