/*
 * Builds the version text for the about screen from the configuration service when the page
 * initializes. For any environment other than production, it appends the environment name in
 * parentheses.
 */
using System.Threading.Tasks;
using Selrerix.Mobile.Infrastructure;

namespace Selrerix.Hunt.ViewModels.SettingsViewModels;

public class AboutAppViewModel : PageViewModel
{
    private string _appVersion;

    public string AppVersion
    {
        get => _appVersion;
        private set => SetProperty(ref _appVersion, value);
    }

    public override Task Initialize()
    {
        UpdateAppVersion();

        return base.Initialize();
    }

    private void UpdateAppVersion()
    {
        // In production this gives text like "Version 1.2 build 34" with no suffix.
        var version = $"Version {ConfigurationService.AppVersion} build {ConfigurationService.AppBuild}";
        if (ConfigurationService.CurrentEnvironment != AppEnvironment.Prod)
            version += $" ({ConfigurationService.CurrentEnvironment})";

        AppVersion = version;
    }
}
