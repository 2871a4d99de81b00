/*
 * Sets the ResponsibleChatEmails flag for the user whose identifier Extend stores in UserName. The
 * Permanent flag from GetSettingsResponse has no counterpart here.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Commands.Supports.Support
{
  public class UpdateSettingsRequest : ISelrerixRequest<VoidResponse>
  {
    public void Extend(string userId)
    {
      UserName = userId;
    }

    public string UserName { get; private set; }

    public bool ResponsibleChatEmails { get; set; }
  }
}
