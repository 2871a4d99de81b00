/*
 * Keeps the app theme choice in settings. Initialized shows whether a theme has been saved, and
 * CurrentTheme falls back to the enum's default value until one is. Subclasses report whether
 * theming is Available.
 */
using Selrerix.Hunt.Models;

namespace Selrerix.Hunt.Services
{
    public abstract class AppThemeServiceBase : IAppThemeService
    {
        private readonly ISettingsService _settingsService;

        public abstract bool Available { get; }

        public AppThemeServiceBase(ISettingsService settingsService)
        {
            _settingsService = settingsService;
        }

        public virtual bool Initialized => _settingsService.ApplicationTheme.HasValue;

        public virtual ApplicationThemeType CurrentTheme => _settingsService.ApplicationTheme.GetValueOrDefault();

        public virtual void UpdateAppTheme(ApplicationThemeType applicationTheme)
        {
            _settingsService.ApplicationTheme = applicationTheme;
        }
    }
}
