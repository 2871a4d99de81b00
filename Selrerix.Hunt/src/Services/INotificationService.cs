/*
 * Push notification contract: local registration, remote registration with a device token and
 * platform, unregistering, processing and opening notifications, dismissing a chat's
 * notifications, keyed show rules and a test notification.
 */
using Selrerix.Hunt.Models;
using System;
using System.Threading.Tasks;

namespace Selrerix.Hunt.Services;

public interface INotificationService
{
    void RegisterLocal();

    Task RegisterRemote(byte[] deviceToken, NotificationsPlatform platform);

    Task Unregister(bool unregisterOnServer);

    bool ProcessNotification(PushNotification notification);

    void OpenNotification(PushNotification notification);

    void DismissChatNotifications(int chatId);

    /// <summary>
    /// Each rule is stored under a string key, which RemoveNotificationShowRule later takes.
    /// </summary>
    void AddNotificationShowRule(string key, Func<PushNotification, bool> rule);
    void RemoveNotificationShowRule(string ruleKey);

    void ShowTestNotification(PushNotification notification);
}
