/*
 * Reads app identity and storage locations from the application context on every access, with
 * nothing cached. It asks the package manager for version, build and installed state, and the
 * activity manager for running state.
 */
using Android.App;
using Android.Content.PM;
using AndroidX.Core.Content.PM;
using System;
using System.IO;
using System.Linq;

namespace Selrerix.Mobile.Droid.Infrastructure
{
    public static class AppHelper
    {
        public static string StorageFolderPath => Application.Context.GetExternalFilesDir(null).Path;

        public static string StorageCacheFolderPath => Application.Context.ExternalCacheDir.Path;

        /// <summary>
        /// Only the path is built here; Path.Combine does not create the "logs" folder.
        /// </summary>
        public static string LogsPath => Path.Combine(StorageCacheFolderPath, "logs");

        public static string AppPackage => Application.Context.PackageName;

        public static string AppVersion
        {
            get
            {
                var pi = Application.Context.PackageManager.GetPackageInfo(Application.Context.PackageName, 0);
                return pi.VersionName;
            }
        }

        public static int AppBuild
        {
            get
            {
                var pi = Application.Context.PackageManager.GetPackageInfo(Application.Context.PackageName, 0);
                // The long version code is narrowed with Convert.ToInt32, which throws
                // OverflowException for codes above int.MaxValue.
                return Convert.ToInt32(PackageInfoCompat.GetLongVersionCode(pi));
            }
        }

        public static bool IsAppRunning
        {
            get
            {
                var am = (ActivityManager)Application.Context.GetSystemService(Application.ActivityService);
                var l = am.RunningAppProcesses;
                // Returns true when some listed process has this package's name and is neither
                // Gone nor Service importance. A null process list yields false.
                return l?.Any(x => x.ProcessName.Equals(Application.Context.PackageName)
                                   && x.Importance != Importance.Gone
                                   && x.Importance != Importance.Service) ?? false;
            }
        }

        public static bool IsPackageInstalled(string packageName)
        {
            try
            {
                var pm = Application.Context.PackageManager;
                // Any exception from the lookup is treated as the package not being installed.
                pm.GetPackageInfo(packageName, 0);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
