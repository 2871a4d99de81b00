/*
 * Reads the theme choice saved under the ApplicationTheme preference and maps it to an AppCompat
 * night mode. Configure applies that mode as the app-wide default.
 */
using AndroidX.AppCompat.App;
using Selrerix.Hunt.Models;
using Microsoft.Maui.Storage;
using System.Runtime;

namespace Selrerix.Hunt.Droid.Infrastructure;

public static class NightModeConfiguration
{
    public static int Current
    {
        get
        {
            var nightModeString = Preferences.Get("ApplicationTheme", null);

            // A missing or unparsable stored value falls back to Light, so the default is day
            // mode, not the system setting.
            if (Enum.TryParse<ApplicationThemeType>(nightModeString, out var storedApplicationThemeType))
            {
                return GetNightModeType(storedApplicationThemeType);
            }

            var applicationTheme = ApplicationThemeType.Light;

            return GetNightModeType(applicationTheme);
        }
    }

    public static void Configure()
    {
        AppCompatDelegate.DefaultNightMode = Current;
    }

    public static int GetNightModeType(ApplicationThemeType applicationTheme)
    {
        // Any theme other than Light or Dark follows the system setting.
        return applicationTheme switch
        {
            ApplicationThemeType.Light => AppCompatDelegate.ModeNightNo,
            ApplicationThemeType.Dark => AppCompatDelegate.ModeNightYes,
            _ => AppCompatDelegate.ModeNightFollowSystem,
        };
    }
}
