/*
 * Provides the shared base for platform notification services. It registers the device with the
 * server and stores the device handle and registration id in settings, and it clears them on
 * unregister. Received and opened notifications are republished as messenger events. Whether a
 * received notification should be shown is decided by string-keyed show rules that must all return
 * true. Platform subclasses supply local registration, chat notification dismissal and test
 * notifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Selrerix.Hunt.Api.Models.Notifications;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Models;
using Microsoft.Extensions.Logging;
using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.Services
{
    public abstract class NotificationServiceBase : INotificationService
    {
        /// <summary>
        /// Show rules keyed by name. ProcessNotification requires every rule to accept a
        /// notification before it is shown.
        /// </summary>
        private readonly Dictionary<string, Func<PushNotification, bool>> _notificationsShowRules;

        protected readonly ISettingsService _settingsService;
        protected readonly IWebApiService _webService;
        protected readonly IMvxMessenger _messenger;
        protected readonly ILogger _logger;

        protected NotificationServiceBase(ISettingsService settingsService, IWebApiService webApiService, IMvxMessenger messenger, ILoggerFactory loggerFactory)
        {
            _webService = webApiService;
            _settingsService = settingsService;
            _messenger = messenger;
            // The logger category is the runtime subclass name, not the base class name.
            _logger = loggerFactory.CreateLogger(GetType().Name);
            _notificationsShowRules = new Dictionary<string, Func<PushNotification, bool>>();
        }

        public abstract void RegisterLocal();

        public abstract void DismissChatNotifications(int chatId);

        public abstract void ShowTestNotification(PushNotification notification);

        public async Task RegisterRemote(byte[] deviceToken, NotificationsPlatform platform)
        {
            string deviceHandle = TokenToHandle(deviceToken, platform);
            var registrationRequest = new RegistrationRequest
            {
                Platform = platform,
                DeviceHandle = deviceHandle
            };

            // Settings are written only after the server returns an id, so a failed registration
            // keeps the previous handle and id.
            string registrationId = await _webService.RegisterNotificationDevice(registrationRequest);
            _settingsService.DeviceNotificationHandle = deviceHandle;
            _settingsService.NotificationRegistrationId = registrationId;
        }

        public virtual async Task Unregister(bool unregisterOnServer)
        {
            // Local values are cleared before any server call, so they are gone even if
            // unregistering on the server throws or is skipped.
            string registrationId = _settingsService.NotificationRegistrationId;
            _settingsService.DeviceNotificationHandle = null;
            _settingsService.NotificationRegistrationId = null;

            // The server is contacted only when asked to and when a non-blank registration id was
            // stored.
            if (unregisterOnServer && !string.IsNullOrWhiteSpace(registrationId))
            {
                await _webService.UnregisterNotificationDevice(registrationId);
            }
        }

        public virtual bool ProcessNotification(PushNotification notification)
        {
            _messenger.Publish(new PushNotificationReceivedEvent(this, notification));
            // The received event is published whatever the result. With no rules, All returns
            // true, so every notification is shown.
            return _notificationsShowRules.All(x => x.Value(notification));
        }

        public void OpenNotification(PushNotification notification)
        {
            _messenger.Publish(new PushNotificationOpenEvent(this, notification));
        }

        public void AddNotificationShowRule(string key, Func<PushNotification, bool> rule)
        {
            // The first rule added for a key wins; a later add with the same key is ignored, not
            // replaced.
            if (!_notificationsShowRules.ContainsKey(key))
            {
                _notificationsShowRules.Add(key, rule);
            }
        }

        public void RemoveNotificationShowRule(string key)
        {
            if (_notificationsShowRules.ContainsKey(key))
            {
                _notificationsShowRules.Remove(key);
            }
        }

        private string TokenToHandle(byte[] deviceToken, NotificationsPlatform platform)
        {
            // An APNS token becomes uppercase hex without dashes, so bytes 0xAB, 0x01 give "AB01".
            // On any other platform the bytes are read as ASCII text.
            return platform == NotificationsPlatform.APNS
                ? BitConverter.ToString(deviceToken).Replace("-", "")
                : Encoding.ASCII.GetString(deviceToken);
        }
    }
}
