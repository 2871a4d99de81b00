using System;

namespace Selrerix.Services;

/// <summary>
/// Cache Service Registration
/// </summary>
public interface ICacheService
{
    /// <summary>
    /// Get item from the cache, throw if it's not there
    /// </summary>
    T Get<T>(string key);

    /// <summary>
    /// Wrapper around IMemoryCache with custom settings
    /// </summary>
    void SetPermanent<T>(string key, T value);

    /// <summary>
    /// Wrapper around IMemoryCache with custom settings
    /// </summary>
    void SetTemporary<T>(string key, T value, TimeSpan lifetime, bool lowPriority = false);

    /// <summary>
    /// Wrapper around IMemoryCache with custom settings
    /// </summary>
    void SetSliding<T>(string key, T value, TimeSpan lifetime, bool lowPriority = false);

    /// <summary>
    /// Remove item from the cache
    /// </summary>
    void Remove(string key);
}
