/*
 * Lists the kinds of push notification. Members take implicit numbers from 0 in declaration order,
 * so Test is 0 and ChatLeadsReportRequired is 15, and inserting a member renumbers every one after
 * it.
 */
namespace Selrerix.Hunt.Domain.PushNotifications
{
    public enum PushNotificationType
    {
        Test,
        BookingRequested,
        InstantBooking,
        BookingConfirmed,
        BookingDeclined,
        BookingCancelled,
        BookingMoveRequested,
        BookingMoveConfirmed,
        BookingMoveDeclined,
        ChatNewMessage,
        CalendarReminder,
        UnconfirmedBooking,
        UpcommingBooking,
        NoResponseChat,
        SubscriptionNewOffers,
        ChatLeadsReportRequired
    }
}
