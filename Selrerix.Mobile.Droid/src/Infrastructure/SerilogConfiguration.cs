/*
 * Sets the global Serilog logger with verbose minimum level, log-context enrichment, Android log
 * output and a rolling file under the app's logs path, all sharing one output template. Outside
 * the Local environment it also sends errors to Sentry.
 */
using System.IO;
using Selrerix.Mobile.Infrastructure;
using Serilog;
using Serilog.Core;
using Serilog.Events;
using Serilog.Sinks.File;

namespace Selrerix.Mobile.Droid.Infrastructure;

public class SerilogConfiguration
{
    private const string OutputTemplate = "{Timestamp:HH:mm:ss} [{Level:u3}] {SourceContext}: {Message:lj} {Exception}";
    
    public static void Configure(AppEnvironment environment, string sentryDsn)
    {
        // The file sink starts a new file each day and also whenever a file reaches 10,000,000
        // bytes, keeping at most 10 files.
        var config = new LoggerConfiguration()
            .MinimumLevel.Verbose()
            .Enrich.FromLogContext()
            .WriteTo.AndroidLog(outputTemplate: OutputTemplate)
            .WriteTo.File(
                Path.Combine(AppHelper.LogsPath, "app_logs.txt"),
                outputTemplate: OutputTemplate,
                fileSizeLimitBytes: 10000000,
                levelSwitch: null, shared: false, flushToDiskInterval: null,
                rollingInterval: RollingInterval.Day, rollOnFileSizeLimit: true,
                retainedFileCountLimit: 10,
                encoding: System.Text.Encoding.UTF8,
                hooks: null
            );

        // Only events at Error level or above reach Sentry, and only for non-Local environments.
        if (environment != AppEnvironment.Local)
            config.WriteTo.Sentry(sentryDsn, minimumEventLevel: LogEventLevel.Error);

        // Replacing the static Log.Logger makes every later Log call use this configuration.
        Log.Logger = config.CreateLogger();
    }
}
