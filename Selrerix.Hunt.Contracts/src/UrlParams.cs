using System.Collections.Generic;

namespace Selrerix.Hunt;

/// <summary>
/// Query parameters of a URL, in the order they are written.
/// </summary>
public class UrlParams : List<KeyValuePair<string, object>>
{
    public UrlParams(IEnumerable<KeyValuePair<string, object>> parameters) : base(parameters)
    {
    }
}
