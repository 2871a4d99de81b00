/*
 * Lists hunters page by page, filtered by a text query, with no Extend step.
 */
namespace Selrerix.Hunt.Commands.Hunters.Support;

public class GetHuntersRequest : ISelrerixRequest<GetHuntersResponse>, IPagedRequest
{
    public int? PageIndex { get; set; }

    public int? PageSize { get; set; }

    public string Query { get; set; }
}
