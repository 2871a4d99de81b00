/*
 * Asks for an upload ticket for a video of VideoSize, a long so that large sizes fit.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Commands.Videos.Support
{
  public class GetVideoUploadTicketRequest : ISelrerixRequest<GetVideoUploadTicketResponse>
  {
    public long VideoSize { get; set; }
  }
}
