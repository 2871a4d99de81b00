/*
 * Reads the notification preferences of the user given by UserId and returns them as a list; the
 * optional user name is set through Extend.
 */
using Selrerix.Hunt.Dto.Hunters;
using System.Collections.Generic;

namespace Selrerix.Hunt.Commands.Hunters.Hunter;

public class GetNotificationPreferencesRequest : ISelrerixRequest<GetNotificationPreferencesResponse>
{
    public void Extend(string optionalUserName)
    {
        OptionalUserName = optionalUserName;
    }

    public string OptionalUserName { get; private set; }

    public string UserId { get; set; }
}

public class GetNotificationPreferencesResponse : ISelrerixResponse
{
    public IList<NotificationPreferencesDto> NotificationPreferences { get; set; }
}
