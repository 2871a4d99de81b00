/*
 * A single flag that tells whether the video is available.
 */
using Selrerix.Hunt.Domain.Videos;

namespace Selrerix.Hunt.Commands.Videos.Support
{
  public class GetVideoStatusResponse : ISelrerixResponse
  {
    public bool IsAvailable { get; set; }
  }
}
