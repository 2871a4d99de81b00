/*
 * Paged support search over animal types that can filter by text, by parent id and by an explicit
 * list of ids.
 */
namespace Selrerix.Hunt.Commands.AnimalTypes.Support;

public class GetAnimalTypesRequest : ISelrerixRequest<GetAnimalTypesResponse>, IPagedRequest
{
    public int? PageIndex { get; set; }
    public int? PageSize { get; set; }
    
    public string Query { get; set; }
    public int? ParentId { get; set; }
    public IList<int> Ids { get; set; }
}
