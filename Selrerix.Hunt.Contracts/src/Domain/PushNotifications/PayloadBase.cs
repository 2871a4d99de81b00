/*
 * Base for push payloads. The constructor stores the group enum member's name as a string, so
 * renaming a member changes the sent value.
 */
using System.ComponentModel;

namespace Selrerix.Hunt.Domain.PushNotifications;

public abstract class PayloadBase
{
    [DisplayName("pushGroup")] public string Group { get; set; }

    protected PayloadBase(PushNotificationGroup group)
    {
        Group = group.ToString();
    }
}
