/*
 * Wraps MAUI SecureStorage for string values. Store routes by value: a non-empty value is written,
 * and an empty or null one deletes the key, so storing an empty string clears a secret. Write and
 * delete failures are logged and swallowed, while reads go straight to SecureStorage.
 */
using Microsoft.Maui.Storage;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;

namespace Selrerix.Mobile.Services;

public abstract class SecureStorageServiceBase : ISecureStorageServiceBase
{
    private readonly ILogger _logger;

    public SecureStorageServiceBase(ILogger logger)
    {
        _logger = logger;
    }

    public virtual async Task Store(string key, string securedValue)
    {
        if (!string.IsNullOrEmpty(securedValue))
            await SetValue(key, securedValue);
        else
            Remove(key);
    }

    public virtual async Task<string> Read(string key)
    {
        return await SecureStorage.Default.GetAsync(key);
    }

    private async Task SetValue(string key, string securedValue)
    {
        try
        {
            await SecureStorage.Default.SetAsync(key, securedValue);
        }
        catch (Exception e)
        {
            _logger.LogError(e, $"Error set value for key: {key}");
        }


    }

    private bool Remove(string key)
    {
        try
        {
            return SecureStorage.Default.Remove(key);
        }
        catch (Exception e)
        {
            _logger.LogError(e, $"Error remove key: {key}");
            // A delete that throws reports false, the same answer as for a key that was not there;
            // Store ignores this result.
            return false;
        }
    }
}
