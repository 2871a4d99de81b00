/*
 * Searches entertainments by a free-text Query with nullable paging values. It has no Extend and
 * carries no user name.
 */
using Selrerix.Hunt.Dto;

namespace Selrerix.Hunt.Commands.Territories
{
  public class GetEntertainmentsRequest : ISelrerixRequest<GetEntertainmentsResponse>, IPagedRequest
  {
    public int? PageIndex { get; set; }
    public int? PageSize { get; set; }
    public string Query { get; set; }
  }
}
