/*
 * Async contract to store and read string values by key; the result of Read is nullable.
 */
using System.Threading.Tasks;

namespace Selrerix.Mobile.Services;

public interface ISecureStorageServiceBase
{
    Task Store(string key, string securedValue);
    
    Task<string?> Read(string key);
}
