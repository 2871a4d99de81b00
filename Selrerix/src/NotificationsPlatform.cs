/*
 * Lists notification platform identifiers, numbered from zero.
 */
namespace Selrerix;

public enum NotificationsPlatform
{
    APNS = 0,
    FCM = 1,
    FCMv1 = 2
}
