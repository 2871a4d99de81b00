/*
 * Contract for setting the logging environment and for attaching or clearing the current user's
 * id, name, email and extra properties.
 */
using Selrerix.Mobile.Infrastructure;

namespace Selrerix.Mobile.Services;

public interface ILoggerConfigService
{
    void SetEnvironment(AppEnvironment environment);

    void SetUser(string id, string username, string email, IDictionary<string, string> otherProperties);

    void ClearUser();
}
