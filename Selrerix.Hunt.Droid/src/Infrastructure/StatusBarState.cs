/*
 * Two-value enum naming a light or dark status bar state.
 */
namespace Selrerix.Hunt.Droid.Infrastructure
{
    public enum StatusBarState
    {
        Light,
        Dark
    }
}
