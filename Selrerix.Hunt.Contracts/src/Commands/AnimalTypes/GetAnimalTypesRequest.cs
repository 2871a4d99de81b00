/*
 * Paged animal type search with optional PageIndex and PageSize and a Query text.
 */
namespace Selrerix.Hunt.Commands.AnimalTypes
{
    public class GetAnimalTypesRequest : ISelrerixRequest<GetAnimalTypesResponse>, IPagedRequest
    {
        public int? PageIndex { get; set; }
        public int? PageSize { get; set; }
        public string Query { get; set; }
    }
}
