using System.Collections.Generic;
using System.Linq;

namespace Selrerix.ExternalTypeExtensions;

public static class ObjectExtensions
{
    /// <summary>
    /// The public properties of an object (e.g. an anonymous one) by name; a dictionary is copied as it is.
    /// </summary>
    public static IDictionary<string, object> ToDictionary(this object source) =>
        source as IDictionary<string, object> is { } dictionary
            ? new Dictionary<string, object>(dictionary)
            : source.GetType().GetProperties().ToDictionary(p => p.Name, p => p.GetValue(source));
}
