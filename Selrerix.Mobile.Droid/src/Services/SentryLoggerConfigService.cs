/*
 * Writes the environment and the user details into the Sentry scope through
 * SentryConfiguration.ConfigureScope, so events captured afterwards carry them. ClearUser sets the
 * user back to null.
 */
using System.Collections.Generic;
using Selrerix.Mobile.Droid.Infrastructure;
using Selrerix.Mobile.Infrastructure;
using Selrerix.Mobile.Services;
using Sentry;

namespace Selrerix.Mobile.Droid.Services;

public class SentryLoggerConfigService : LoggerConfigServiceBase
{
    public override void SetEnvironment(AppEnvironment environment)
    {
        // The name of the environment enum value becomes the Sentry environment string.
        SentryConfiguration.ConfigureScope(scope => scope.Environment = environment.ToString());
    }

    public override void SetUser(string id, string username, string email, IDictionary<string, string> otherProperties)
    {
        var user = new SentryUser { Id = id, Username = username, Email = email, Other = otherProperties };
        SentryConfiguration.ConfigureScope(scope => scope.User = user);
    }

    public override void ClearUser()
    {
        SentryConfiguration.ConfigureScope(scope => scope.User = null);
    }
}
