/*
 * Groups numbered 1 to 5; zero matches none.
 */
namespace Selrerix.Hunt.Domain.PushNotifications;

public enum PushNotificationGroup
{
    Booking = 1,
    Chat = 2,
    Calendar = 3,
    Subscription = 4,
    CLR = 5
}
