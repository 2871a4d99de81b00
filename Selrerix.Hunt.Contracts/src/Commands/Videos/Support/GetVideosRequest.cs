/*
 * A paged video list filtered by a SearchTerm and by a nullable Type that may be left unset.
 */
using Selrerix.Hunt.Domain.Videos;

namespace Selrerix.Hunt.Commands.Videos.Support
{
  public class GetVideosRequest : ISelrerixRequest<GetVideosResponse>, IPagedRequest
  {
    public int? PageIndex { get; set; }
    public int? PageSize { get; set; }
    public string SearchTerm { get; set; }
    public VideoType? Type { get; set; }
  }
}
