/*
 * Android half of the push pipeline, built on NotificationServiceBase. RegisterLocal sends the
 * token to the server, requests the notification permission on Android 13+ and syncs one channel
 * per PushNotificationGroup name on Android 8+. TryParseNotification builds a PushNotification
 * from a Firebase message. ShowNotification posts it under a group-and-object tag, with a tap
 * intent that carries the JSON back to MainActivity. Unregister deletes every channel, and
 * DismissChatNotifications cancels active chat notifications by tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Service.Notification;
using AndroidX.Core.Content;

using AndroidX.Core.App;

using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Domain.PushNotifications;
using Selrerix.Hunt.Droid.Infrastructure;
using Selrerix.Hunt.Droid.Views.MainViews;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using Selrerix.Mobile.Extensions;

using Microsoft.Extensions.Logging;
using Microsoft.Maui.ApplicationModel;

using MvvmCross.Platforms.Android;

using Newtonsoft.Json;

using Serilog;

using ActivityFlags = Android.Content.ActivityFlags;
using Application = Android.App.Application;
using Exception = System.Exception;

namespace Selrerix.Hunt.Droid.Services;

public class NotificationService : NotificationServiceBase
{
    private readonly IMvxAndroidCurrentTopActivity _topActivityService;
    /// <summary>
    /// The platform manager handles channels, active-notification queries and cancelling; the
    /// compat manager only posts notifications.
    /// </summary>
    private readonly NotificationManager _notificationManager;
    private readonly NotificationManagerCompat _notificationManagerCompat;

    public NotificationService(
        ISettingsService settingsService,
        IWebApiService webApiService,
        MvvmCross.Plugin.Messenger.IMvxMessenger messenger,
        IMvxAndroidCurrentTopActivity topActivityService,
        ILoggerFactory loggerFactory) : base(settingsService, webApiService, messenger, loggerFactory)
    {
        _topActivityService = topActivityService;
        _notificationManager = (NotificationManager)Application.Context.GetSystemService(Context.NotificationService);
        _notificationManagerCompat = NotificationManagerCompat.From(Application.Context);
    }

    #region Override Methods

    public override async void RegisterLocal()
    {
        var token = await HuntNotificationsHelper.GetPushToken();
        if (!token.IsEmpty())
        {
            // The token string is sent as ASCII bytes; upload failures are only logged.
            RegisterRemote(Encoding.ASCII.GetBytes(token), NotificationsPlatform.FCM)
                .HandleException((Exception ex) =>
                {
                    _logger.LogWarning(ex, "Error on sending push token to server");
                });
        }

        // API 33 is the level where POST_NOTIFICATIONS became a runtime permission; the request is
        // not awaited.
        if (Build.VERSION.SdkInt >= BuildVersionCodes.Tiramisu)
        {
            RequestNotificationsPermission()
                .Forget();
        }

        // Notification channels exist from API 26, so earlier versions skip the sync.
        if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
        {
            SetupNotificationChannels();
        }
    }

    public override async Task Unregister(bool unregisterOnServer)
    {
        // The base unregister completes before the channels are removed.
        await base.Unregister(unregisterOnServer);

        if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
        {
            ClearNotificationChannels();
        }
    }

    /// <summary>
    /// Relies on the "Chat_&lt;chatId&gt;" tag from GetNotificationTag. Split("_")[1] takes the id,
    /// so chatId 42 matches the tag "Chat_42".
    /// </summary>
    public override void DismissChatNotifications(int chatId)
    {
        var notifications = _notificationManager
            .GetActiveNotifications()
            ?.Where(x => x.Tag.StartsWith(PushNotificationGroup.Chat.ToString()) && x.Tag.Split("_")[1] == chatId.ToString());

        if (notifications is not null && notifications.Any())
        {
            foreach (var notification in notifications)
            {
                _notificationManager.Cancel(notification.Tag, notification.Id);
            }
        }
    }

    public void ShowNotification(PushNotification notification)
    {
        // The same number is the notification id and the PendingIntent request code, giving each
        // notification its own tap intent.
        int notificationId = Math.Abs(notification.GetHashCode());
        string channelId = HuntNotificationsHelper.GetChannelId(notification.Group);
        string title = notification.Title;
        string message = notification.Message;
        string jsonData = JsonConvert.SerializeObject(notification);
        string notificationTag = HuntNotificationsHelper.GetNotificationTag(notification);

        _logger.LogTrace($"Show single push with Id = {notificationId}");

        var notificationData = BuildSingleNotification(notificationId, channelId, title, message, jsonData);
        // Posting again with the same tag and id replaces the earlier notification.
        _notificationManagerCompat.Notify(notificationTag, notificationId, notificationData);
    }

    public override void ShowTestNotification(PushNotification notification)
    {
        ShowNotification(notification);
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Title and body come from the notification part when present, otherwise from data keys. Group
    /// and type must be in the data and must parse as enum names; otherwise the exception is logged
    /// and false is returned. The data is copied into a new dictionary.
    /// </summary>
    public static bool TryParseNotification(Firebase.Messaging.RemoteMessage message, out PushNotification pushNotification)
    {
        try
        {
            var messageNotification = message.GetNotification();
            var notification = new PushNotification
            {
                Title = messageNotification?.Title ?? HuntNotificationsHelper.GetNotificationData(HuntNotificationsHelper.DATA_TITLE_KEY, message.Data),
                Message = messageNotification?.Body ?? HuntNotificationsHelper.GetNotificationData(HuntNotificationsHelper.DATA_BODY_KEY, message.Data),
                Group = Enum.Parse<PushNotificationGroup>(HuntNotificationsHelper.GetNotificationData(HuntNotificationsHelper.DATA_GROUP_KEY, message.Data)),
                Type = Enum.Parse<PushNotificationType>(HuntNotificationsHelper.GetNotificationData(HuntNotificationsHelper.DATA_TYPE_KEY, message.Data)),
                Data = message.Data.ToDictionary(x => x.Key, y => y.Value)
            };

            pushNotification = notification;

            return true;
        }
        catch (Exception ex)
        {
            // This is Serilog's static Log, not Android's.
            Log.Error(ex, "Got parse notification error");
            pushNotification = null;

            return false;
        }
    }

    #endregion

    #region Private Methods

    private async Task RequestNotificationsPermission()
    {
        var notificationsPermission = "android.permission.POST_NOTIFICATIONS";
        var requestResult = ContextCompat.CheckSelfPermission(Application.Context, notificationsPermission);
        if (requestResult == Permission.Granted)
            return;

        try
        {
            var activityStateManager = ActivityStateManager.Default;
            // If no activity is current yet, it waits at most 20 seconds for one.
            var currentActivity = activityStateManager.GetCurrentActivity() ?? await activityStateManager.WaitForActivityAsync(new CancellationTokenSource(TimeSpan.FromSeconds(20)).Token);
            if (currentActivity is not null)
            {
                // Request code 1; the user's answer is not handled here.
                ActivityCompat.RequestPermissions(currentActivity, new string[] { notificationsPermission }, 1);
            }
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Request notifications permission has failed.");
        }
    }


    private void SetupNotificationChannels()
    {
        // Diffs the existing channels against the enum names. Example: existing {Chat, Old} and
        // groups {Chat, Booking} delete Old, create Booking and leave Chat untouched, keeping its
        // user settings.
        var createdChannelIds = _notificationManager.NotificationChannels?.Select(x => x.Id) ?? new List<string>();
        var channelIds = GetNotificationGroups();
        var channelIdsToAdd = channelIds.Where(x => !createdChannelIds.Contains(x));
        var channelIdsToDelete = createdChannelIds.Where(x => !channelIds.Contains(x));

        foreach (var channelId in channelIdsToDelete)
        {
            RemoveChannel(channelId);
        }

        foreach (var channelId in channelIdsToAdd)
        {
            // The channel's display name is the same enum name as its id.
            CreateChannel(channelId, channelId);
        }
    }

    private void ClearNotificationChannels()
    {
        var channels = _notificationManager.NotificationChannels;
        if (channels.IsEmpty())
            return;

        foreach (var channel in channels)
        {
            RemoveChannel(channel.Id);
        }
    }

    private void CreateChannel(string channelId, string channelName)
    {
        _logger.LogTrace("Initializing push notification channel = " + channelId);

        // Default importance with badges enabled; once created, a channel's importance is
        // controlled by the user, not by this code.
        var notificationChannel = new NotificationChannel(channelId, channelName, NotificationImportance.Default);
        notificationChannel.SetShowBadge(true);

        _notificationManager.CreateNotificationChannel(notificationChannel);
    }

    private void RemoveChannel(string channelId)
    {
        _logger.LogTrace("Remove push notification channel = " + channelId);

        _notificationManager.DeleteNotificationChannel(channelId);
    }

    private string[] GetNotificationGroups()
    {
        return EnumHelpers.Enum<PushNotificationGroup>.GetNames();
    }

    #endregion

    #region Show Notification Builders

    private Notification BuildSingleNotification(int notificationId, string channelId, string title, string message, string extasData)
    {
        var sound = GetNotificationSound();
        var intent = GetNotificationIntent(notificationId, extasData);
        var iconResId = Resource.Drawable.ic_push;
        // The accent color comes from a resource and the small icon from a drawable, both resolved
        // through the application context.
        var color = ContextCompat.GetColor(Application.Context, Resource.Color.teal_light);


        var builder = new NotificationCompat.Builder(Application.Context, channelId)
             .SetContentTitle(title)
             .SetContentText(message)
             .SetAutoCancel(true)
             .SetSilent(false)
             .SetSound(sound)
             .SetPriority(NotificationCompat.PriorityDefault)
             .SetContentIntent(intent)
             .SetSmallIcon(iconResId)
             .SetColor(color);

        return builder.Build();
    }

    private static Android.Net.Uri GetNotificationSound()
    {
        var sound = RingtoneManager.GetDefaultUri(RingtoneType.Notification);
        return sound;
    }

    private PendingIntent GetNotificationIntent(int notificationId, string extasData)
    {
        Context context = Application.Context;
        Intent intent = new Intent(context, typeof(MainActivity));
        intent.PutExtra(HuntNotificationsHelper.EXTRAS_NOTIFICATION_KEY, extasData);

        // With ClearTop and SingleTop, an existing MainActivity left on top receives the intent in
        // OnNewIntent instead of being recreated.
        intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop | ActivityFlags.SingleTop);


        // OneShot allows the pending intent to fire once. From API 31 the mutability must be given
        // explicitly, so Mutable is added there.
        PendingIntentFlags intentFlags = PendingIntentFlags.OneShot;
        if (Build.VERSION.SdkInt >= BuildVersionCodes.S)
        {
            intentFlags |= PendingIntentFlags.Mutable;
        }

        // Android treats intents that differ only in extras as the same pending intent, so the
        // distinct request code keeps each notification's JSON separate.
        return PendingIntent.GetActivity(context, notificationId, intent, intentFlags);
    }

    #endregion
}
