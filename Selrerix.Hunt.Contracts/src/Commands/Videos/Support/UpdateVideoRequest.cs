/*
 * Edits a video using the same fields as CreateVideoRequest except SourceId. VideoId comes from
 * Extend and stays 0 until it is called.
 */
using Selrerix.Hunt.Domain.Videos;
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Commands.Videos.Support
{
  public class UpdateVideoRequest : ISelrerixRequest<VoidResponse>
  {
    public int VideoId { get; private set; }
    public string Title { get; set; }
    public string Description { get; set; }
    public VideoType Type { get; set; }

    public int? OutfitterId { get; set; }

    public string ReviewPublicId { get; set; }
    public IList<string> AnimalTypes { get; set; }

    public string Destination { get; set; }

    public void Extend(int videoId)
    {
      VideoId = videoId;
    }
  }
}
