/*
 * Deletes a video. VideoId is fixed by the constructor, which is the only way to make an instance.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Commands.Videos.Support
{
  public class DeleteVideoRequest : ISelrerixRequest<VoidResponse>
  {
    public int VideoId { get; private set; }

    public DeleteVideoRequest(int videoId)
    {
      VideoId = videoId;
    }
  }
}
