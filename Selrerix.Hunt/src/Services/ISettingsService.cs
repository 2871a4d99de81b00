/*
 * Settings contract on top of ISettingsServiceBase, with change notification. It holds
 * notification handles, voucher and subscription counts, the biometrics choice, the last visited
 * view model, the cached user, roles and notifications, theme, sort, currency, filters, favorites,
 * watched videos, calendar territory, timestamps, home image info and feedback info.
 */
using System;
using System.ComponentModel;
using Selrerix.Hunt.Api.Models.Hunts;
using Selrerix.Hunt.Commands.Notifications.User;
using Selrerix.Hunt.Commands.Security.User;
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Hunt.Models;
using Selrerix.Mobile.Services;

namespace Selrerix.Hunt.Services;

/// <summary>
/// INotifyPropertyChanged lets listeners observe changes to these settings.
/// </summary>
public interface ISettingsService : ISettingsServiceBase, INotifyPropertyChanged
{
    string DeviceNotificationHandle { get; set; }
    string NotificationRegistrationId { get; set; }

    int VouchersCount { get; set; }
    int SubscriptionsCount { get; set; }

    /// <summary>
    /// A nullable bool, so unset is distinct from explicitly off.
    /// </summary>
    bool? UseBiometricsAuth { get; set; }
    /// <summary>
    /// Stores a Type rather than an instance.
    /// </summary>
    Type LastVisitedViewModel { get; set; }
    GetAccountResponse CurrentUser { get; set; }
    GetNotificationsResponse CurrentUserNotifications { get; set; }
    string[] CurrentUserRoles { get; set; }
    ApplicationThemeType? ApplicationTheme { get; set; }
    SortCategory? HuntsSortType { get; set; }
    Currency? SelectedCurrency { get; set; }
    HuntSearchFilter HuntsFilter { get; set; }
    VideoSearchFilter VideosFilter { get; set; }
    BookingsFilter? OutfitterBookingsFilter { get; set; }
    int[] FavoriteHuntIds { get; set; }
    string[] WatchedVideoIds { get; set; }
    int? CalendarTerritoryId { get; set; }
    DateTime? LastAutocompleteDataUpdate { get; set; }
    /// <summary>
    /// A nullable date; null means no login request date is stored.
    /// </summary>
    DateTime? LastLoginRequestDate { get; set; }
    HomeScreenImageUpdateInfo HomeScreenImageInfo { get; set; }
    FeedbackInfo FeedbackInfo { get; set; }
}
