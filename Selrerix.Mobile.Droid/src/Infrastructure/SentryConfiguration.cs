/*
 * Initializes Sentry error reporting with a DSN and tags the scope with the environment's enum
 * name.
 */
using System;
using Selrerix.Mobile.Infrastructure;
using Sentry;

namespace Selrerix.Mobile.Droid.Infrastructure;

public class SentryConfiguration
{
    public static void Configure(AppEnvironment environment, string sentryDsn)
    {
        // For the Local environment the method returns before Init, so Sentry is left
        // unconfigured.
        if (environment == AppEnvironment.Local) return;
        
        SentrySdk.Init(options => options.Dsn = sentryDsn);
        SentrySdk.ConfigureScope(scope => scope.Environment = environment.ToString());
    }

    public static void ConfigureScope(Action<Scope> configureScope) => SentrySdk.ConfigureScope(configureScope);
}
