/*
 * Paged facility lookup with optional PageIndex and PageSize and a Query text, answered by
 * GetFacilitiesResponse.
 */
namespace Selrerix.Hunt.Commands.Accommodations;

public class GetFacilitiesRequest : ISelrerixRequest<GetFacilitiesResponse>, IPagedRequest
{
    public int? PageIndex { get; set; }
    public int? PageSize { get; set; }
    public string Query { get; set; }
}
