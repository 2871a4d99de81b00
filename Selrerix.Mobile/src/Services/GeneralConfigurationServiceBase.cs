/*
 * Declares, as abstract read-only properties with no logic here, the app settings a subclass
 * supplies: environment, platform, site and API values, storage folders, bundle, version, build
 * and device id.
 */
using Selrerix.Mobile.Infrastructure;

namespace Selrerix.Mobile.Services;

public abstract class GeneralConfigurationServiceBase : IGeneralConfigurationServiceBase
{
    public abstract AppEnvironment CurrentEnvironment { get; }
    public abstract PlatformType PlatformType { get; }
    public abstract string WebsiteRoot { get; }
    public abstract string AppCenterId { get; }
    public abstract string WebApiVersion { get; }
    public abstract string StorageFolderPath { get; }
    public abstract string StorageCacheFolderPath { get; }
    public abstract string AppBundle { get; }
    public abstract string AppVersion { get; }
    public abstract int AppBuild { get; }
    public abstract string DeviceId { get; }
}
