/*
 * Reads one video by VideoId, which only Extend sets, and is answered by GetVideoResponse.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Commands.Videos.Support
{
  public class GetVideoRequest : ISelrerixRequest<GetVideoResponse>
  {
    public int VideoId { get; private set; }
    
    public void Extend(int videoId)
    {
      VideoId = videoId;
    }
  }
}
