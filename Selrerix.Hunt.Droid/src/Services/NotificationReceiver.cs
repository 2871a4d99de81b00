/*
 * Firebase messaging service: a refreshed token is stored through HuntNotificationsHelper. Each
 * incoming message first initializes MvvmCross, is then parsed, and is shown as a system
 * notification only if parsing and the registered NotificationService's processing both succeed.
 */
using Android.App;

using Selrerix.Hunt.Droid.Infrastructure;
using Selrerix.Hunt.Services;

using Firebase.Messaging;

using MvvmCross;
using MvvmCross.Platforms.Android.Core;

using Log = Android.Util.Log;

namespace Selrerix.Hunt.Droid.Services;

/// <summary>
/// The explicit name fixes the service's class name in the manifest.
/// </summary>
[Service(Name = "com.torrotix.selrerix.prod.Services.Notification.NotificationReceiver")]
[IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
public class NotificationReceiver : FirebaseMessagingService
{
    private readonly string _logTag = nameof(NotificationReceiver);
    // Resolved on every access; the cast yields null if the registered INotificationService is a
    // different type.
    private NotificationService _notificationService
    {
        get
        {
            return Mvx.IoCProvider.Resolve<INotificationService>() as NotificationService;
        }
    }

    public override void OnNewToken(string token)
    {
        base.OnNewToken(token);

        Log.Verbose(_logTag, "New token received");

        HuntNotificationsHelper.UpdatePushToken(token);
    }

    public override void OnMessageReceived(RemoteMessage message)
    {
        base.OnMessageReceived(message);

        Log.Verbose(_logTag, "On message received = " + message.MessageId);
        // Setup must run before _notificationService is resolved, because a message can arrive
        // while no UI has initialized the app.
        var mvx = MvxAndroidSetupSingleton.EnsureSingletonAvailable(Application);
        mvx.EnsureInitialized();

        if (Selrerix.Hunt.Droid.Services.NotificationService.TryParseNotification(message, out var notification))
        {
            // Messages that fail to parse are dropped, and a false result from ProcessNotification
            // keeps the notification out of the tray.
            bool ProcessedSuccessfully = _notificationService.ProcessNotification(notification);
            if (ProcessedSuccessfully)
                _notificationService.ShowNotification(notification);
        }
    }
}
