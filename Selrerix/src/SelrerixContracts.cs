using System.Collections.Generic;

namespace Selrerix;

/// <summary>
/// Request of a command; TResponse is what the server answers to it.
/// </summary>
public interface ISelrerixRequest<TResponse>
{
}

/// <summary>
/// Answer of a command.
/// </summary>
public interface ISelrerixResponse
{
}

/// <summary>
/// Answer of a command that returns nothing.
/// </summary>
public class VoidResponse : ISelrerixResponse
{
}

/// <summary>
/// One page of a list: PageIndex is zero-based, TotalCount counts every item of the list.
/// </summary>
public class PagedResponse<T>
{
    public IList<T> Items { get; set; }
    public int TotalCount { get; set; }
    public int PageIndex { get; set; }
    public int PageSize { get; set; }
}
