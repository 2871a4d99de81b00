/*
 * Registers a browsable activity for a custom URI scheme so redirects reach MAUI's
 * WebAuthenticatorCallbackActivity, which completes the pending web authentication; NoHistory
 * keeps it off the back stack.
 */
using Android.App;
using Android.Content;
using Microsoft.Maui.Authentication;

namespace Selrerix.Hunt.Droid.Infrastructure
{
    [Activity(NoHistory = true,
    LaunchMode = Android.Content.PM.LaunchMode.SingleTask,
    Exported = true)]
    [IntentFilter(new[] { Intent.ActionView },
    Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
    DataScheme = "com.torrotix.selrerix.prod")]
    public class GoogleAuthInterceptor : WebAuthenticatorCallbackActivity
    {
        public GoogleAuthInterceptor()
        {

        }
    }
}
