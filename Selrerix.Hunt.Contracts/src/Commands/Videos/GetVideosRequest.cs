/*
 * A paged video search filtered by types, outfitter, animal type and destination. The file also
 * defines GetVideosResponse as a paged list of VideoDto.
 */
using Selrerix.Hunt.Domain.Videos;
using Selrerix.Hunt.Dto.Videos;

namespace Selrerix.Hunt.Commands.Videos
{
  public class GetVideosRequest : ISelrerixRequest<GetVideosResponse>, IPagedRequest
  {
    public int? PageIndex { get; set; }
    public int? PageSize { get; set; }
    public IList<VideoType> Types { get; set; }
    public string Outfitter { get; set; }
    /// <summary>
    /// Still bindable, but any code that uses it gets a compiler warning.
    /// </summary>
    [Obsolete("Use AnimalType")]
    public string Animal { get; set; }
    public string AnimalType { get; set; }
    public string Destination { get; set; }
  }

  public class GetVideosResponse : PagedResponse<VideoDto>, ISelrerixResponse
  {
  }
}
