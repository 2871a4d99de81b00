/*
 * Lists three navigation modes; Child comes first, so it is the default.
 */
namespace Selrerix.Mobile.Infrastructure;

public enum PresentationNavigationMode
{
    Child,
    PushNotification,
    ClearStack
}
