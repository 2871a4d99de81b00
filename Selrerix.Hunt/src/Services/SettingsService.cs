/*
 * Stores the app's persistent settings as string entries through the base class's Get/Set, using
 * each property's name as its key. Typed properties turn the stored string into their type on
 * read. A missing or unparseable value falls back to 0 or null instead of throwing. Objects,
 * arrays and filters go through the base's generic Get<T>/Set overloads instead.
 */
using Selrerix.Hunt.Commands.Notifications.User;
using Selrerix.Hunt.Commands.Security.User;
using Selrerix.Hunt.Models;
using Selrerix.Mobile.Services;
using System;
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Hunt.Api.Models.Hunts;

namespace Selrerix.Hunt.Services
{
    public class SettingsService : SettingsServiceBase, ISettingsService
    {
        public string DeviceNotificationHandle
        {
            get { return Get(nameof(DeviceNotificationHandle)); }
            set { Set(value, nameof(DeviceNotificationHandle)); }
        }

        public string NotificationRegistrationId
        {
            get { return Get(nameof(NotificationRegistrationId)); }
            set { Set(value, nameof(NotificationRegistrationId)); }
        }

        /// <summary>
        /// A missing or non-numeric stored value reads back as 0, so a count that was never set
        /// can't be told apart from zero. SubscriptionsCount below follows the same rule.
        /// </summary>
        public int VouchersCount
        {
            get
            {
                if (int.TryParse(Get(nameof(VouchersCount)), out var result))
                    return result;

                return default;
            }
            set { Set(value.ToString(), nameof(VouchersCount)); }
        }

        public int SubscriptionsCount
        {
            get
            {
                if (int.TryParse(Get(nameof(SubscriptionsCount)), out var result))
                    return result;

                return default;
            }
            set { Set(value.ToString(), nameof(SubscriptionsCount)); }
        }

        /// <summary>
        /// This setting has three states. Nothing stored gives null, and a stored "true" in any
        /// letter case gives true. Anything else stored, including an unparseable string, gives
        /// false rather than null. Assigning null stores null, so the setting reads back as null
        /// again.
        /// </summary>
        public bool? UseBiometricsAuth
        {
            get => Get(nameof(UseBiometricsAuth)) == null
                ? (bool?)null
                : bool.TryParse(Get(nameof(UseBiometricsAuth)), out var result) && result;
            set => Set(value?.ToString(), nameof(UseBiometricsAuth));
        }

        /// <summary>
        /// Stores the type's assembly-qualified name. Type.GetType with throwOnError false returns
        /// null for an unknown type. The catch turns the remaining exceptions, such as the one
        /// thrown for a null name, into null too.
        /// </summary>
        public Type LastVisitedViewModel
        {
            get
            {
                try
                {
                    return Type.GetType(Get(nameof(LastVisitedViewModel)), false);
                }
                catch
                {
                    return null;
                }
            }
            set { Set(value?.AssemblyQualifiedName, nameof(LastVisitedViewModel)); }
        }

        /// <summary>
        /// CurrentUser and the properties after it that use Get&lt;T&gt; rely on the base class's
        /// generic serialization, not on string parsing in this class.
        /// </summary>
        public GetAccountResponse CurrentUser
        {
            get { return Get<GetAccountResponse>(nameof(CurrentUser)); }
            set { Set(value, nameof(CurrentUser)); }
        }

        public GetNotificationsResponse CurrentUserNotifications
        {
            get => Get<GetNotificationsResponse>(nameof(CurrentUserNotifications));
            set => Set(value, nameof(CurrentUserNotifications));
        }

        public string[] CurrentUserRoles
        {
            get { return Get<string[]>(nameof(CurrentUserRoles)); }
            set { Set(value, nameof(CurrentUserRoles)); }
        }

        /// <summary>
        /// The setter stores value.ToString(). For a null nullable that is an empty string, which
        /// Enum.TryParse rejects, so clearing the theme reads back as null. HuntsSortType and
        /// SelectedCurrency behave the same way.
        /// </summary>
        public ApplicationThemeType? ApplicationTheme
        {
            get
            {
                var value = Get(nameof(ApplicationTheme));

                if (Enum.TryParse(value, out ApplicationThemeType result))
                    return result;

                return null;
            }
            set { Set(value.ToString(), nameof(ApplicationTheme)); }
        }

        public SortCategory? HuntsSortType
        {
            get
            {
                var value = Get(nameof(HuntsSortType));

                if (Enum.TryParse(value, out SortCategory result))
                    return result;

                return null;
            }
            set { Set(value.ToString(), nameof(HuntsSortType)); }
        }

        public Currency? SelectedCurrency
        {
            get
            {
                // When nothing is stored under SelectedCurrency, the value under the
                // "HuntsCurrency" key is used instead. The setter writes only the SelectedCurrency
                // key, so once it is set the fallback is never read again.
                var value = Get(nameof(SelectedCurrency)) ?? Get("HuntsCurrency");

                if (Enum.TryParse(value, out Currency result))
                    return result;

                return null;
            }
            set { Set(value.ToString(), nameof(SelectedCurrency)); }
        }

        public HuntSearchFilter HuntsFilter
        {
            get => Get<HuntSearchFilter>(nameof(HuntsFilter));
            set => Set(value, nameof(HuntsFilter));
        }

        public VideoSearchFilter VideosFilter
        {
            get => Get<VideoSearchFilter>(nameof(VideosFilter));
            set => Set(value, nameof(VideosFilter));
        }

        public BookingsFilter? OutfitterBookingsFilter
        {
            get => Get<BookingsFilter?>(nameof(OutfitterBookingsFilter));
            set => Set(value, nameof(OutfitterBookingsFilter));
        }

        public int[] FavoriteHuntIds
        {
            get => Get<int[]>(nameof(FavoriteHuntIds));
            set => Set(value, nameof(FavoriteHuntIds));
        }

        public string[] WatchedVideoIds
        {
            get => Get<string[]>(nameof(WatchedVideoIds));
            set => Set(value, nameof(WatchedVideoIds));
        }

        public int? CalendarTerritoryId
        {
            // Unlike the enum settings, assigning null here stores null. Any missing or
            // non-numeric stored string reads back as null rather than 0.
            get => int.TryParse(Get(nameof(CalendarTerritoryId)), out var result) ? result : (int?)null;
            set => Set(value?.ToString(), nameof(CalendarTerritoryId));
        }

        /// <summary>
        /// The value goes through DateTime.ToString and DateTime.TryParse, and both use the current
        /// culture. A null value stores an empty string, which fails to parse and reads back as
        /// null. LastLoginRequestDate works the same way.
        /// </summary>
        public DateTime? LastAutocompleteDataUpdate
        {
            get
            {
                var value = Get(nameof(LastAutocompleteDataUpdate));

                if (DateTime.TryParse(value, out var result))
                    return result;

                return null;
            }
            set { Set(value.ToString(), nameof(LastAutocompleteDataUpdate)); }
        }

        public DateTime? LastLoginRequestDate
        {
            get
            {
                var value = Get(nameof(LastLoginRequestDate));

                if (DateTime.TryParse(value, out var result))
                    return result;

                return null;
            }
            set { Set(value.ToString(), nameof(LastLoginRequestDate)); }
        }

        public HomeScreenImageUpdateInfo HomeScreenImageInfo
        {
            get => Get<HomeScreenImageUpdateInfo>(nameof(HomeScreenImageInfo));
            set => Set(value, nameof(HomeScreenImageInfo));
        }

        public FeedbackInfo FeedbackInfo
        {
            get => Get<FeedbackInfo>(nameof(FeedbackInfo));
            set => Set(value, nameof(FeedbackInfo));
        }
    }
}
