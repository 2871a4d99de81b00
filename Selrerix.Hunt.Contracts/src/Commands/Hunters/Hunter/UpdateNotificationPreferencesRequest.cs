/*
 * Sends a list of notification preferences for the user given by UserId; the optional user name
 * comes only from Extend.
 */
using Selrerix.Hunt.Dto.Hunters;
using System.Collections.Generic;

namespace Selrerix.Hunt.Commands.Hunters.Hunter;

public class UpdateNotificationPreferencesRequest : ISelrerixRequest<VoidResponse>
{
    public void Extend(string optionalUserName)
    {
        OptionalUserName = optionalUserName;
    }

    public string OptionalUserName { get; private set; }

    public string UserId { get; set; }

    public IList<NotificationPreferencesDto> NotificationPreferences { get; set; }
}
