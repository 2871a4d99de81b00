/*
 * Derives badge counts from the user's stored notifications and keeps them current. The
 * constructor subscribes to notification updates. Each update rebuilds the badge info, passes its
 * high-severity total to SetAppBadge and publishes an AppBadgesChangedEvent. Subclasses override
 * SetAppBadge to show the number on the platform; the base version does nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Domain.Notifications;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Models;
using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.Services
{
    public abstract class AppBadgesServiceBase : IAppBadgesService
    {
        private readonly ISettingsService _settingsService;
        private readonly IMvxMessenger _messenger;
        /// <summary>
        /// Kept in a field because the messenger subscription lasts only while its token is
        /// referenced.
        /// </summary>
        private readonly MvxSubscriptionToken _userNotificationsUpdatedEventToken;

        public AppBadgesServiceBase(ISettingsService settingsService, IMvxMessenger messenger)
        {
            _settingsService = settingsService;
            _messenger = messenger;
            _userNotificationsUpdatedEventToken = _messenger.SubscribeOnThreadPoolThread<UserNotificationsUpdatedEvent>(OnUserNotificationsUpdated);
        }

        /// <summary>
        /// Rebuilt from settings on every read and not cached, so two reads can differ if
        /// notifications change between them.
        /// </summary>
        public AppBadgesInfo Badges => BuildBadgesInfo();

        public void UpdateAppBadge()
        {
            SetAppBadge(Badges.AppBadgeCount);
        }

        protected virtual void SetAppBadge(int count)
        {
        }

        /// <summary>
        /// Builds up to two groups: Chats when there are unread chat messages, and Profile when a
        /// chat lead report or unpaid commission notification exists. Only the first notification
        /// of each type counts, as one badge. The app badge count sums Count over high-severity
        /// badges only. Example: 3 unread messages, a high-severity lead report and a low-severity
        /// commission give Chats(3), Profile(2) and an app badge count of 3 + 1 = 4.
        /// </summary>
        private AppBadgesInfo BuildBadgesInfo()
        {
            var userNotifications = _settingsService.CurrentUserNotifications;
            // With no stored notifications, the result is an empty info object.
            if (userNotifications == null)
                return new AppBadgesInfo();

            var badgeGroups = new List<BadgeGroup>();

            if (userNotifications.UnreadChatMessages > 0)
            {
                var chatsBadgeGroup = new BadgeGroup
                {
                    TotalCount = userNotifications.UnreadChatMessages,
                    Type = BadgeGroupType.Chats,
                    Badges = new []
                    {
                        new Badge
                        {
                            // Unread messages are always high severity, so they always add to the
                            // app badge count.
                            Type = BadgeType.UnreadMessages,
                            HighSeverity = true,
                            Count = userNotifications.UnreadChatMessages
                        }
                    },
                    HighSeverity = true
                };
                badgeGroups.Add(chatsBadgeGroup);
            }

            if (!userNotifications.Notifications.IsEmpty())
            {
                var chatLeadReportNotification = userNotifications.Notifications.FirstOrDefault(x => x.Type == Domain.Notifications.NotificationType.ChatLeadReport);
                var outstandingBalancesNotification = userNotifications.Notifications.FirstOrDefault(x => x.Type == Domain.Notifications.NotificationType.UnpaidCommission);

                if (chatLeadReportNotification != null || outstandingBalancesNotification != null)
                {
                    var profileBadgeCount = 0;

                    // The Profile group is high severity if either of its notifications is.
                    var isHighSeverity = chatLeadReportNotification?.Severity == NotificationSeverity.High || outstandingBalancesNotification?.Severity == NotificationSeverity.High;
                    var badges = new List<Badge>();

                    if (chatLeadReportNotification != null)
                    {
                        profileBadgeCount++;
                        var chatLeadReportsBadge = new Badge
                        {
                            Type = BadgeType.ChatLeadReports,
                            HighSeverity = chatLeadReportNotification.Severity == NotificationSeverity.High,
                            Count = 1
                        };
                        badges.Add(chatLeadReportsBadge);
                    }

                    if (outstandingBalancesNotification != null)
                    {
                        profileBadgeCount++;
                        var outstandingBalancesBadge = new Badge
                        {
                            Type = BadgeType.OutstandingBalances,
                            HighSeverity = outstandingBalancesNotification.Severity == NotificationSeverity.High,
                            Count = 1
                        };
                        badges.Add(outstandingBalancesBadge);
                    }

                    var profileBadgeGroup = new BadgeGroup
                    {
                        TotalCount = profileBadgeCount,
                        Type = BadgeGroupType.Profile,
                        Badges = badges.ToArray(),
                        HighSeverity = isHighSeverity
                    };
                    badgeGroups.Add(profileBadgeGroup);
                }
            }

            // Low-severity badges still appear in their groups but add nothing to the app badge
            // number.
            var appBadgeCount = badgeGroups.SelectMany(x => x.Badges).Where(x => x.HighSeverity).Sum(x => x.Count);

            var appBadgesInfo = new AppBadgesInfo
            {
                AppBadgeCount = appBadgeCount,
                BadgeGroups = badgeGroups.ToArray()
            };

            return appBadgesInfo;
        }

        private void OnUserNotificationsUpdated(UserNotificationsUpdatedEvent e)
        {
            // Badges is read once, so the app badge and the published event use the same snapshot.
            var badges = Badges;
            SetAppBadge(badges.AppBadgeCount);
            _messenger.Publish(new AppBadgesChangedEvent(this, badges));
        }
    }
}
