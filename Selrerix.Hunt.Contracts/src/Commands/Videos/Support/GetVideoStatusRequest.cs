/*
 * Asks whether the video with this SourceId is available.
 */
using Selrerix.Hunt.Domain.Videos;

namespace Selrerix.Hunt.Commands.Videos.Support
{
  public class GetVideoStatusRequest : ISelrerixRequest<GetVideoStatusResponse>
  {
    public string SourceId { get; set; }
  }
}
