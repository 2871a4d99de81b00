/*
 * Full details of one video: source, texts, type, image links, creation date, and the related
 * outfitter, review, animal types and destination levels.
 */
using Selrerix.Hunt.Domain.Videos;
using Selrerix.Hunt.Dto.AnimalTypes;
using Selrerix.Hunt.Dto.Destinations;
using Selrerix.Hunt.Dto.Outfitters;
using Selrerix.Hunt.Dto.Reviews;

namespace Selrerix.Hunt.Commands.Videos.Support
{
  public class GetVideoResponse : ISelrerixResponse
  {
    public int Id { get; set; }
    public string SourceId { get; set; }
    public string Title { get; set; }
    public string Description { get; set; }
    public VideoType Type { get; set; }

    public string ImageUrl { get; set; }
    public string ThumbnailUrl { get; set; }
    public DateTime CreationDate { get; set; }

    /// <summary>
    /// Returned as item DTOs, while the create and update requests send an outfitter id, a review
    /// public id and animal type strings.
    /// </summary>
    public OutfitterItemDto Outfitter { get; set; }
    public ReviewItemDto Review { get; set; }
    public IList<AnimalTypeItemDto> AnimalTypes { get; set; }

    /// <summary>
    /// Three destination levels come back here, where the requests send a single Destination
    /// string.
    /// </summary>
    public DestinationItemDto WorldRegion { get; set; }
    public DestinationItemDto Country { get; set; }
    public DestinationItemDto CountryRegion { get; set; }
  }
}
