/*
 * Asks for the details of a search filter, passed as a whole filter object.
 */
using Selrerix.Hunt.Dto.SearchFilters;

namespace Selrerix.Hunt.Commands.SearchFilters;

public class GetSearchFilterDetailsRequest : ISelrerixRequest<GetSearchFilterDetailsResponse>
{
    public SearchFilterDto SearchFilter { get; set; }
}
