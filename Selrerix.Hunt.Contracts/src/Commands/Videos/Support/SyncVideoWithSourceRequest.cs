/*
 * Asks to sync the video given by VideoId with its source; Extend is the only setter.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Commands.Videos.Support
{
  public class SyncVideoWithSourceRequest : ISelrerixRequest<VoidResponse>
  {
    public int VideoId { get; private set; }

    public void Extend(int videoId)
    {
      VideoId = videoId;
    }
  }
}
