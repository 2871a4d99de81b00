/*
 * Holds two chat-email flags; UpdateSettingsRequest carries only the first of them.
 */
namespace Selrerix.Hunt.Commands.Supports.Support
{
  public class GetSettingsResponse : ISelrerixResponse
  {
    public bool ResponsibleChatEmails { get; set; }
    public bool ResponsibleChatEmailsPermanent { get; set; }
  }
}
