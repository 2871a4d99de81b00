/*
 * Abstract contract for logger configuration: subclasses set the environment, attach a user with
 * extra properties and clear that user again.
 */
using Selrerix.Mobile.Infrastructure;
using System.Collections.Generic;

namespace Selrerix.Mobile.Services;

public abstract class LoggerConfigServiceBase : ILoggerConfigService
{
    public abstract void SetEnvironment(AppEnvironment environment);
    public abstract void SetUser(string id, string username, string email, IDictionary<string, string> otherProperties);
    public abstract void ClearUser();
}
