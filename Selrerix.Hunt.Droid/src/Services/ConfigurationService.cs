/*
 * Supplies Android configuration values: environment, server roots, client identifiers, storage
 * and log paths, and app and device details, mostly by delegating to AppHelper and DeviceHelper.
 * Website and API roots follow the current environment: production uses the production hosts and
 * every other environment uses the test hosts. Once a tests server URL is set, it takes precedence
 * for both roots.
 */
using Selrerix.Hunt.Droid.Infrastructure;
using Selrerix.Hunt.Services;
using Selrerix.Mobile.Infrastructure;
using Selrerix.Mobile.Droid.Infrastructure;
using Selrerix.Mobile.Services;

namespace Selrerix.Hunt.Droid.Services
{
    public class ConfigurationService : ConfigurationServiceBase
    {
        /// <summary>
        /// Static, so once set it applies to every instance for the rest of the process; while
        /// null, the environment-based roots are used.
        /// </summary>
        private static string? _testsServerUrl = null;

        #region Properties

        public override AppEnvironment CurrentEnvironment => MobileAppEnvironment.Current;


        public override string WebsiteRoot => _testsServerUrl ?? GetWebsiteRoot();


        public override string ApiRoot => _testsServerUrl ?? GetApiRoot();


        public override string AppCenterId => "YOUR_APPCENTER_ID";


        public override string FacebookClientId => "YOUR_FACEBOOK_APP_ID";


        public override string FacebookClientRedirect => "fbYOUR_FACEBOOK_APP_ID";


        public override string GoogleClientId => "YOUR_GOOGLE_CLIENT_ID.apps.googleusercontent.com";


        /// <summary>
        /// The app's package name serves as the Google redirect value.
        /// </summary>
        public override string GoogleClientRedirect
            => global::Android.App.Application.Context.PackageName!;


        public override string WebApiVersion => "0.1";

        public override string StorageFolderPath
            => AppHelper.StorageFolderPath;

        public override string StorageCacheFolderPath
            => AppHelper.StorageCacheFolderPath;

        public override string LogsFolderPath
            => AppHelper.LogsPath;


        public override string AppBundle
            => AppHelper.AppPackage;


        public override string AppVersion
            => AppHelper.AppVersion;


        public override int AppBuild
            => AppHelper.AppBuild;


        public override string DeviceId
            => DeviceHelper.AndroidId;

        public override PlatformType PlatformType => PlatformType.Android;

        public override bool ExtendedWebLogging => false;

        #endregion

        #region Private methods

        private static string GetWebsiteRoot()
        {
            // Only Prod selects the production host; every other environment falls through to the
            // test host.
            if(MobileAppEnvironment.Current == AppEnvironment.Prod)
            {
                return "https://www.trips-portal.example";
            }

            return "https://test.trips-portal.example";
        }

        private static string GetApiRoot()
        {
            if(MobileAppEnvironment.Current == AppEnvironment.Prod)
            {
                return "https://api.trips-portal.example";
            }

            return "https://test-api.trips-portal.example";
        }


        /// <summary>
        /// After this call, WebsiteRoot and ApiRoot both return exactly the given URL. The returned
        /// text shows both values, so the caller can confirm the switch took effect.
        /// </summary>
        public string EnableTestsServerUrl(string url)
        {
            _testsServerUrl = url;

            return $"WebsiteRoot = {WebsiteRoot}, ApiRoot = {ApiRoot}";
        }

        #endregion
    }
}
