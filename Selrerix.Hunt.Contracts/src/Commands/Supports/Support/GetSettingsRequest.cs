/*
 * Fetches the chat-email flags in GetSettingsResponse. Extend stores its userId argument in the
 * UserName property.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Commands.Supports.Support
{
  public class GetSettingsRequest : ISelrerixRequest<GetSettingsResponse>
  {
    public void Extend(string userId)
    {
      UserName = userId;
    }

    public string UserName { get; private set; }
  }
}
