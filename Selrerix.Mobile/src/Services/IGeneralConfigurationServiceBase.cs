/*
 * Contract for read-only app and device settings: environment, platform, website root, optional
 * AppCenterId, Web API version, storage folders, bundle, version, build number and device id.
 */
using Selrerix.Mobile.Infrastructure;

namespace Selrerix.Mobile.Services;

public interface IGeneralConfigurationServiceBase
{
    AppEnvironment CurrentEnvironment { get; }

    PlatformType PlatformType { get; }

    string WebsiteRoot { get; }

    string? AppCenterId { get; }
    
    string WebApiVersion { get; }
    
    string StorageFolderPath { get; }
    
    string StorageCacheFolderPath { get; }
    
    string AppBundle { get; }
    
    string AppVersion { get; }
    
    int AppBuild { get; }
    
    string DeviceId { get; }
}
