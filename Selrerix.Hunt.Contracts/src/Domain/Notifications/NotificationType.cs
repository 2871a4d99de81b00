/*
 * ChatLeadReport is zero, so an unset type reads ChatLeadReport.
 */
namespace Selrerix.Hunt.Domain.Notifications;

public enum NotificationType
{
    ChatLeadReport = 0,
    UnpaidCommission = 1,
    BookingStateUpdate = 2
}
