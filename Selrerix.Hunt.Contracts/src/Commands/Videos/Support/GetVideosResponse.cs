/*
 * A paged list of flattened video summaries.
 */
using Selrerix.Hunt.Domain.Videos;

namespace Selrerix.Hunt.Commands.Videos.Support
{
  public class GetVideosResponse : PagedResponse<GetVideosResponse.Item>, ISelrerixResponse
  {
    /// <summary>
    /// Plain names replace the item DTOs of GetVideoResponse, so the outfitter and the destination
    /// levels arrive as strings and the review as its public id.
    /// </summary>
    public class Item
    {
      public int Id { get; set; }
      public string Title { get; set; }
      public string ThumbnailUrl { get; set; }
      public VideoType Type { get; set; }

      public string Outfitter { get; set; }
      public string ReviewPublicId { get; set; }

      public IList<string> AnimalTypes { get; set; }

      public string WorldRegionName { get; set; }
      public string CountryName { get; set; }
      public string CountryRegionName { get; set; }

      public DateTime CreationDate { get; set; }
    }
  }
}
