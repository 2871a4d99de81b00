/*
 * Paged association search with optional PageIndex and PageSize and a Query text.
 */
namespace Selrerix.Hunt.Commands.Associations
{
    public class GetAssociationsRequest : ISelrerixRequest<GetAssociationsResponse>, IPagedRequest
    {
        public int? PageIndex { get; set; }
        public int? PageSize { get; set; }
        public string Query { get; set; }
    }
}
