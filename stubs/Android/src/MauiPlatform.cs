// Stand-in for the Android side of .NET MAUI Essentials (Microsoft.Maui.Essentials on Android): the activity that
// receives a web sign-in's redirect, and the current-activity tracker, over the device stand-in.
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.OS;

namespace Microsoft.Maui.Authentication
{
    /// <summary>Receives the sign-in redirect (an app link) and hands it to the waiting WebAuthenticator.</summary>
    public class WebAuthenticatorCallbackActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var data = Intent?.Data?.ToString();
            if (data != null) WebAuthenticator.Complete(new Uri(data));
            Finish();
        }
    }
}

namespace Microsoft.Maui.ApplicationModel
{
    public class ActivityStateManager
    {
        public static ActivityStateManager Default { get; } = new();

        public Activity GetCurrentActivity() => Device.Top;

        /// <summary>Waits until an activity is on top, polling the device; the token ends the wait.</summary>
        public async Task<Activity> WaitForActivityAsync(CancellationToken cancellationToken = default)
        {
            while (Device.Top == null) await Task.Delay(50, cancellationToken);
            return Device.Top;
        }
    }
}
