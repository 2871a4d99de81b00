/*
 * Reads the device's Android ID from secure settings on every access, without caching it.
 */
using Android.App;
using Android.Provider;

namespace Selrerix.Mobile.Droid.Infrastructure
{
    public static class DeviceHelper
    {
        public static string AndroidId
            => Settings.Secure.GetString(Application.Context.ContentResolver, Settings.Secure.AndroidId);
    }
}
