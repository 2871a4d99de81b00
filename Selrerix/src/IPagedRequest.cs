/*
 * Paging parameters that are both nullable, so a caller may leave either unset.
 */
namespace Selrerix;

public interface IPagedRequest
{
    int? PageIndex { get; set; }
    int? PageSize { get; set; }
}
