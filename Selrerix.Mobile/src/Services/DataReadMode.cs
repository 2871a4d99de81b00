/*
 * Three read modes: FromCache is 0, Refresh is 1 and Reload is 2. Every other member is an alias
 * equal to one of them, so aliases compare equal and a switch can list only one name per value.
 */
namespace Selrerix.Mobile.Services;

public enum DataReadMode
{
    FromCache,
    Refresh,
    Reload,

    // The names the services and view models read, joined to the three modes.
    Cache = FromCache, CachedOnly = FromCache, GetFromCache = FromCache, PriorityCache = FromCache,
    ReadFromCacheIgnoreExpiration = FromCache,
    Auto = Refresh, RefreshIfExpire = Refresh, ReadFromCacheIgnoreExpirationAndRevalidate = Refresh,
    Remote = Reload, Server = Reload, RemoteRefreshCache = Reload, ForceRemote = Reload, Cloud = Reload,
    Actual = Reload, Fact = Reload, Fresh = Reload, Forced = Reload, IgnoreCache = Reload,
    PriorityNetwork = Reload, UpdateFromWebService = Reload, RefreshAlways = Reload, CachedWithUpdate = Reload,
    /// <summary>
    /// Default equals Reload, while default(DataReadMode) is FromCache.
    /// </summary>
    ReadFromCacheIgnoreExpirationAndLoadFromServer = Reload, Default = Reload
}
