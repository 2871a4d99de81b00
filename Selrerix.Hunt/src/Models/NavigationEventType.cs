/*
 * Two navigation events: Opened, with value zero, and Closed.
 */
namespace Selrerix.Hunt.Models
{
    public enum NavigationEventType
    {
        Opened,

        Closed,
    }
}
