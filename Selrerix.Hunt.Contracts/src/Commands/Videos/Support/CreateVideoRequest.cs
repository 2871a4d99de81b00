/*
 * Registers a video by its SourceId with a title, a description, a type, and optional links to an
 * outfitter, a review, animal types and a destination.
 */
using Selrerix.Hunt.Domain.Videos;
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Commands.Videos.Support
{
  public class CreateVideoRequest : ISelrerixRequest<VoidResponse>
  {
    public string SourceId { get; set; }
    public string Title { get; set; }
    public string Description { get; set; }
    public VideoType Type { get; set; }

    /// <summary>
    /// Nullable, so a video can be created with no outfitter.
    /// </summary>
    public int? OutfitterId { get; set; }

    public string ReviewPublicId { get; set; }
    public IList<string> AnimalTypes { get; set; }

    public string Destination { get; set; }
  }
}
