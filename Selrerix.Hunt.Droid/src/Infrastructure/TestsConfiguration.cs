/*
 * Resolves the configuration service from the MvvmCross container, casts it to
 * ConfigurationService and asks it to enable a tests server address, returning the result.
 */
using Selrerix.Hunt.Droid.Services;
using Selrerix.Hunt.Services;
using MvvmCross;

namespace Selrerix.Hunt.Droid.Infrastructure;

public class TestsConfiguration
{
    public static string EnableTestsServer(string address)
    {
        var configurationService = (ConfigurationService)Mvx.IoCProvider.Resolve<IConfigurationService>();

        return configurationService.EnableTestsServerUrl(address);
    }
}
