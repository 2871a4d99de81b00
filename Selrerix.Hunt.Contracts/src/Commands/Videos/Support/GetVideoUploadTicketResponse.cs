/*
 * Returns an upload link and a SourceId, the same field name that CreateVideoRequest uses.
 */
using Selrerix.Hunt.Domain.Videos;

namespace Selrerix.Hunt.Commands.Videos.Support
{
  public class GetVideoUploadTicketResponse : ISelrerixResponse
  {
    public string UploadLink { get; set;}
    public string SourceId { get; set; }
  }
}
