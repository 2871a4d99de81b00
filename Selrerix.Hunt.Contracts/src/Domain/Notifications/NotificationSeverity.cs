/*
 * Values ascend Low 0, Medium 1, High 2, so numeric comparison orders them.
 */
namespace Selrerix.Hunt.Domain.Notifications;

public enum NotificationSeverity
{
    Low = 0,
    Medium = 1,
    High = 2
}
