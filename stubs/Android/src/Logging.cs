// Stand-in for Sentry's .NET SDK and the Serilog sinks NuGet does not serve here (Serilog.Sinks.Xamarin's AndroidLog, Sentry.Serilog): Sentry keeps its options and scope in memory and sends nothing; AndroidLog writes to the device's logcat.
using System;
using System.Collections.Generic;
using System.IO;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;
using Serilog.Formatting.Display;

namespace Sentry
{
    public sealed class SentryOptions
    {
        public string Dsn { get; set; }
        public string Environment { get; set; }
        public bool Debug { get; set; }
    }
    public sealed class SentryUser
    {
        public string Id { get; set; }
        public string Username { get; set; }
        public string Email { get; set; }
        public IDictionary<string, string> Other { get; set; }
    }
    public sealed class Scope
    {
        public string Environment { get; set; }
        public SentryUser User { get; set; }
    }
    /// <summary>No crash reports leave this machine: Init only records its options, ConfigureScope edits one scope.</summary>
    public static class SentrySdk
    {
        public static SentryOptions Options { get; private set; }
        public static Scope Scope { get; } = new();
        public static bool IsEnabled => Options?.Dsn is { Length: > 0 };
        public static IDisposable Init(Action<SentryOptions> configure)
        {
            var options = new SentryOptions();
            configure(options);
            Options = options;
            return new MemoryStream();
        }
        public static void ConfigureScope(Action<Scope> configure) { lock (Scope) configure(Scope); }
    }
}

namespace Serilog
{
    public static class AndroidLogSinkExtensions
    {
        const string DefaultTemplate = "[{Level:u3}] {Message:lj}{NewLine}{Exception}";
        /// <summary>Serilog.Sinks.Xamarin's sink: each event goes to Android.Util.Log with the source context as tag.</summary>
        public static LoggerConfiguration AndroidLog(this LoggerSinkConfiguration sinkConfiguration, LogEventLevel restrictedToMinimumLevel = LevelAlias.Minimum,
            string outputTemplate = DefaultTemplate, IFormatProvider formatProvider = null) =>
            sinkConfiguration.Sink(new AndroidLogSink(new MessageTemplateTextFormatter(outputTemplate, formatProvider)), restrictedToMinimumLevel);

        /// <summary>Sentry.Serilog's sink: events at or above the level would be sent to Sentry; nothing is sent from here.</summary>
        public static LoggerConfiguration Sentry(this LoggerSinkConfiguration sinkConfiguration, string dsn, LogEventLevel minimumBreadcrumbLevel = LogEventLevel.Information,
            LogEventLevel minimumEventLevel = LogEventLevel.Error) =>
            sinkConfiguration.Sink(new NoSink(), minimumEventLevel);

        sealed class NoSink : ILogEventSink { public void Emit(LogEvent logEvent) { } }

        sealed class AndroidLogSink : ILogEventSink
        {
            readonly MessageTemplateTextFormatter _formatter;
            public AndroidLogSink(MessageTemplateTextFormatter formatter) { _formatter = formatter; }
            public void Emit(LogEvent e)
            {
                var w = new StringWriter();
                _formatter.Format(e, w);
                var tag = e.Properties.TryGetValue("SourceContext", out var s) ? s.ToString().Trim('"') : "Serilog";
                Android.Util.Log.Write(e.Level switch
                {
                    LogEventLevel.Verbose => 'V', LogEventLevel.Debug => 'D', LogEventLevel.Information => 'I', LogEventLevel.Warning => 'W', _ => 'E'
                }, tag, w.ToString().TrimEnd());
            }
        }
    }
}
