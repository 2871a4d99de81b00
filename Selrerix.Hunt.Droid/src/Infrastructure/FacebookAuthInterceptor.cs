/*
 * Registers a browsable activity for a custom URI scheme so that redirects back into the app reach
 * MAUI's WebAuthenticatorCallbackActivity, which completes the pending web authentication.
 */
using Android.App;
using Android.Content;

using Microsoft.Maui.Authentication;

namespace Selrerix.Hunt.Droid.Infrastructure;

[Activity(NoHistory = true,
LaunchMode = Android.Content.PM.LaunchMode.SingleTask,
Exported = true)]
[IntentFilter(new[] { Intent.ActionView },
Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
DataScheme = "fbYOUR_FACEBOOK_APP_ID")]
public class FacebookAuthInterceptor : WebAuthenticatorCallbackActivity
{
    public FacebookAuthInterceptor()
    {

    }
}
