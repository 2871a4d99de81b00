/*
 * Receives verified https app links for one host and path, hands the link to the app-link service
 * and closes at once. A fresh launch goes through OnCreate and a repeat delivery to the
 * single-task instance goes through OnNewIntent. Both run the same two steps in order: make sure
 * the MvvmCross setup is initialized, then pass the link on and finish.
 */
using Android.App;
using Android.Content;
using Android.OS;

using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Services;

using MvvmCross;
using MvvmCross.Platforms.Android.Core;

namespace Selrerix.Hunt.Droid.Infrastructure;

[Activity(NoHistory = true,
LaunchMode = Android.Content.PM.LaunchMode.SingleTask,
Exported = true)]
[IntentFilter(new[] { Intent.ActionView },
    AutoVerify = true,
    Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
    DataScheme = "https",
    DataHosts = new[] { "www.trophy-trips.example" },
    DataPaths = new[] { "/mobileStripe" })]
public class AppLinksInterceptor : Activity
{
    protected override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);

        // Setup must finish first so the IoC container can answer the resolve calls in
        // CheckAppLinkAndClose.
        EnsureInitialized();
        CheckAppLinkAndClose(Intent);
    }

    protected override void OnNewIntent(Intent intent)
    {
        base.OnNewIntent(intent);

        EnsureInitialized();
        CheckAppLinkAndClose(intent);
    }

    #region Private Methods

    private void CheckAppLinkAndClose(Intent intent)
    {
        // An empty data string skips the hand-off, but the activity still finishes.
        if (!intent.DataString.IsEmpty())
        {
            // The service is resolved only after CanResolve reports that it is registered.
            Mvx.IoCProvider?.CanResolve<IAppLinkService>().IsTrue(() =>
            {
                Mvx.IoCProvider.Resolve<IAppLinkService>()?.HandleAppLink(intent.DataString);
            });
        }

        // Reached on every path, so this activity never stays on screen.
        Finish();
    }

    private void EnsureInitialized()
    {
        var mvx = MvxAndroidSetupSingleton.EnsureSingletonAvailable(Application);
        mvx.EnsureInitialized();
    }

    #endregion
}
