/*
 * Applies the chosen light or dark theme on Android. After the base update, AppCompat's default
 * night mode is set from NightModeConfiguration.Current. The current top activity is then finished
 * and restarted from its own intent, so it redraws with the new theme.
 */
using AndroidX.AppCompat.App;
using MvvmCross.Platforms.Android;
using Selrerix.Hunt.Droid.Infrastructure;
using Selrerix.Hunt.Models;
using Android.OS;
using Selrerix.Hunt.Services;
using Android.Content;
using MvvmCross.ViewModels;

namespace Selrerix.Hunt.Droid.Services
{
    public class AppThemeService : AppThemeServiceBase
    {
        private readonly IMvxAndroidCurrentTopActivity _topActivityService;

        public AppThemeService(ISettingsService settingsService, IMvxAndroidCurrentTopActivity topActivityService) : base(settingsService)
        {
            _topActivityService = topActivityService;
        }

        /// <summary>
        /// Theme switching is offered only on Android 10 (API 29, Q) and later.
        /// </summary>
        public override bool Available => Build.VERSION.SdkInt >= BuildVersionCodes.Q;


        public override void UpdateAppTheme(ApplicationThemeType applicationTheme)
        {
            base.UpdateAppTheme(applicationTheme);

            AppCompatDelegate.DefaultNightMode = NightModeConfiguration.Current;

            var activity = _topActivityService.Activity;
            if (activity != null)
            {
                var intent = activity.Intent!;
                // NoAnimation hides the finish-and-start transition, so the restart looks like an
                // in-place theme change.
                intent.AddFlags(ActivityFlags.NoAnimation);
                activity.Finish();
                activity.StartActivity(intent);
            }
        }
    }
}
