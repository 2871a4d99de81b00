/*
 * Static helpers shared by the Firebase receiver and the notification service: they cache the push
 * token in Preferences, name channels and tags, and carry a serialized PushNotification through
 * Intent extras. A posted notification's tap intent holds its JSON under EXTRAS_NOTIFICATION_KEY,
 * and ParseIntent turns it back into an object. An intent can be parked in one static slot and
 * consumed once, or raised at once to PushIntentReceived subscribers.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.OS;

using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Domain.PushNotifications;
using Selrerix.Hunt.Models;
using Selrerix.Mobile.Droid.Infrastructure;

using Firebase.Messaging;

using Microsoft.Maui.Storage;

using Newtonsoft.Json;

using Log = Android.Util.Log;

namespace Selrerix.Hunt.Droid.Infrastructure;

public static class HuntNotificationsHelper
{
    /// <summary>
    /// Preferences key that UpdatePushToken writes and GetPushToken reads before asking Firebase.
    /// </summary>
    public static readonly string TOKEN_KEY = "push_token";

    /// <summary>
    /// These keys are looked up in a Firebase message's data dictionary through
    /// GetNotificationData.
    /// </summary>
    public static readonly string DATA_TITLE_KEY = "title";
    public static readonly string DATA_BODY_KEY = "body";
    public static readonly string DATA_GROUP_KEY = "pushGroup";
    public static readonly string DATA_TYPE_KEY = "pushType";
    public static readonly string DATA_MESSAGE_KEY = "message";
    public static readonly string DATA_CHANNEL_KEY = "android_channel_id";

    /// <summary>
    /// Intent extra holding a notification's JSON, written by
    /// NotificationService.GetNotificationIntent and read by ParseIntent.
    /// </summary>
    public static readonly string EXTRAS_NOTIFICATION_KEY = "hunt_notification";

    #region Static Events & Properties

    /// <summary>
    /// A single slot: a second SetPendingPushIntent before CheckPendingPushNotification replaces
    /// the first intent.
    /// </summary>
    private static Intent _pendingPushIntent;

    public static event EventHandler<Intent> PushIntentReceived;

    #endregion

    #region Public Static Methods

    /// <summary>
    /// A cached token returns at once. Otherwise Firebase is asked, and the result is not stored
    /// here; only UpdatePushToken writes the cache.
    /// </summary>
    public static Task<string> GetPushToken()
    {
        var token = Preferences.Get(TOKEN_KEY, null);
        if (!token.IsEmpty())
        {
            return Task.FromResult(token);
        }

        var tcs = new TaskCompletionSource<string>();

        FirebaseMessaging.Instance.GetToken().AddOnSuccessListener(new TaskSuccessListener(result =>
        {
            string pushToken = result?.ToString();
            tcs.TrySetResult(pushToken);
        })).AddOnFailureListener(new TaskFailureListener(error =>
        {
            // A failure completes the task with null rather than faulting it, so awaiting callers
            // get either a token or null.
            tcs.TrySetResult(null);
        }));

        return tcs.Task;
    }

    public static void UpdatePushToken(string token)
    {
        Preferences.Set(TOKEN_KEY, token);
    }

    public static void RemovePushToken()
    {
        Preferences.Remove(TOKEN_KEY);
    }

    public static string GetChannelId(PushNotificationGroup group)
    {
        // The channel id is the enum name, for example "Chat". It matches the channels
        // NotificationService creates from the enum names.
        return group.ToString();
    }

    /// <summary>
    /// The tag is "&lt;group&gt;_&lt;objectId&gt;", with "0" when there is no payload.
    /// DismissChatNotifications relies on the Chat form "Chat_&lt;chatId&gt;".
    /// </summary>
    public static string GetNotificationTag(PushNotification notification)
    {
        string channelId = GetChannelId(notification.Group);
        if (channelId == null)
        {
            return null;
        }

        // Example: a Chat notification with ChatId 42 gives "Chat_42", and a Booking without a
        // payload gives "Booking_0". Groups not listed below always get "0".
        string objectId = "0";

        if (notification.Group == PushNotificationGroup.Chat)
        {
            objectId = notification.GetChatPayload()?.ChatId.ToString() ?? "0";
        }
        else if (notification.Group == PushNotificationGroup.Booking)
        {
            objectId = notification.GetBookingPayload()?.BookingId ?? "0";
        }
        else if (notification.Group == PushNotificationGroup.Subscription)
        {
            objectId = notification.GetSubscriptionPayload()?.SubscriptionId.ToString() ?? "0";
        }
        else if (notification.Group == PushNotificationGroup.CLR)
        {
            objectId = notification.GetChatLeadsPayload()?.ChatLeadsNotificationId.ToString() ?? "0";
        }

        return $"{channelId}_{objectId}";
    }

    /// <summary>
    /// Returns null when data is null or the key is missing; TryParseNotification then passes that
    /// null to Enum.Parse, which throws and makes the parse fail.
    /// </summary>
    public static string GetNotificationData(string key, IDictionary<string, string> data)
    {
        if (data is not null && data.TryGetValue(key, out var value))
        {
            return value;
        }

        return null;
    }

    public static bool CheckIntentPushNotification(Intent intent, out PushNotification notification)
    {
        notification = ParseIntent(intent);
        return notification is not null;
    }

    public static bool HasPushNotification(Intent intent)
    {
        // Checks only that the extra is present; it does not deserialize it.
        return intent.HasExtra(EXTRAS_NOTIFICATION_KEY);
    }

    public static void SetPendingPushIntent(Intent intent)
    {
        _pendingPushIntent = intent;
    }

    /// <summary>
    /// Clears the slot even when parsing yields null, so a parked intent is examined at most once.
    /// </summary>
    public static bool CheckPendingPushNotification(out PushNotification notification)
    {
        if (_pendingPushIntent is null)
        {
            notification = null;
            return false;
        }

        notification = ParseIntent(_pendingPushIntent);
        _pendingPushIntent = null;

        return notification is not null;
    }

    /// <summary>
    /// The return value tells the caller whether any subscriber received the intent.
    /// </summary>
    public static bool RisePushIntentReceived(object sender, Intent intent)
    {
        if (PushIntentReceived?.GetInvocationList()?.Length > 0)
        {
            PushIntentReceived?.Invoke(sender, intent);
            return true;
        }

        return false;
    }

    #endregion

    #region Private Static Methods

    private static PushNotification ParseIntent(Intent intent)
    {
        if (!intent.HasExtra(EXTRAS_NOTIFICATION_KEY))
        {
            return null;
        }

        var json = intent.GetStringExtra(EXTRAS_NOTIFICATION_KEY);
        // JSON errors propagate to the caller, and a JSON "null" string yields a null
        // notification.
        var notification = JsonConvert.DeserializeObject<PushNotification>(json);

        return notification;
    }

    #endregion
}
