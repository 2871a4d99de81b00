/*
 * Returns the filter's details as a list of tag strings.
 */
using System.Collections.Generic;

namespace Selrerix.Hunt.Commands.SearchFilters;

public class GetSearchFilterDetailsResponse : ISelrerixResponse
{
    public IList<string> Tags { get; set; }
}
