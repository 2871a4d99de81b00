namespace Selrerix.Mobile.Services;

/// <summary>
/// Whether data is taken from cache, refreshed or fully reloaded.
/// </summary>
public enum DataReadMode
{
    FromCache,
    Refresh,
    Reload
}
