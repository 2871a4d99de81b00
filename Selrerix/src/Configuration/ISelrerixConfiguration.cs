namespace Selrerix.Configuration;

/// <summary>
/// General Selrerix application configuration, e.g. integrations, etc.
/// </summary>
public interface ISelrerixConfiguration
{
    // Environment
    SelrerixEnvironment CurrentEnvironment { get; }

    // SMTP
    string DefaultFromEmail { get; }
    /// <summary>
    /// Mail goes through WarmUpSmtp instead of MainSmtp when SendAllEmailsViaWarmUpServer is true.
    /// </summary>
    SmtpSettings MainSmtp { get; }
    SmtpSettings WarmUpSmtp { get; }
    bool SendAllEmailsViaWarmUpServer { get; }

    // Azure Notification Hubs
    string AzureNotificationHubConnectionString { get; }
    string AzureNotificationHubName { get; }

    // MaxMind
    int MaxMindUserId { get; }
    /// <summary>
    /// Used together with MaxMindUserId for geolocation lookups.
    /// </summary>
    string MaxMindLicenseKey { get; }

    // OpenAI
    string AzureOpenAIUrl { get; }
    string AzureOpenAIKey { get; }
}
