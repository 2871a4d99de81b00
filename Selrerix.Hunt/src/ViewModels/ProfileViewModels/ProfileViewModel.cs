/*
 * Drives the profile page: it builds the menu from the user's login state, roles and the app
 * environment, and keeps the user card and the menu badge counts current. Initialize fills
 * everything once, then messenger events on the main thread refresh only the affected parts. Each
 * count property mirrors its value into the matching menu entry when it changes, while UpdateMenu
 * reads the backing fields, so counts survive a menu rebuild. Subscriptions are released in
 * ViewDestroy only when the view is finishing.
 */
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Selrerix.Mobile.Infrastructure;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Infrastructure;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.ViewModels.CouponsViewModels;
using Selrerix.Hunt.ViewModels.DeveloperViewModels;
using Selrerix.Hunt.ViewModels.FinanceViewModels;
using Selrerix.Hunt.ViewModels.HuntFavoritesViewModels;
using Selrerix.Hunt.ViewModels.SettingsViewModels;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Selrerix.Hunt.ViewModels.SubscriptionsViewModels;

namespace Selrerix.Hunt.ViewModels.ProfileViewModels;

public class ProfileViewModel : PageViewModel
{
    private readonly ISettingsService _settingsService;
    private readonly IAppBadgesService _appBadgesService;

    /// <summary>
    /// One token per messenger subscription; keeping each one holds the subscription alive until it
    /// is disposed in ViewDestroy.
    /// </summary>
    private readonly MvxSubscriptionToken _userLoginEventToken;
    private readonly MvxSubscriptionToken _userLogoutEventToken;
    private readonly MvxSubscriptionToken _userUpdatedEventToken;
    private readonly MvxSubscriptionToken _vouchersDataUpdatedEventToken;
    private readonly MvxSubscriptionToken _subscriptionsDataUpdatedEventToken;
    private readonly MvxSubscriptionToken _favoriteHuntsUpdatedEventToken;
    private readonly MvxSubscriptionToken _appBadgesChangedEventToken;

    private bool _userLoggedIn;
    private UserViewModel _user = new();
    private int _couponsCount;
    private int _subscriptionsCount;
    private int _favotiteHuntsCount;
    private int _financeCount;
    /// <summary>
    /// Starts as Notification so a Finance entry built before any badge data arrives still has a
    /// defined count style.
    /// </summary>
    private MenuItemsCountType _financeCountType = MenuItemsCountType.Notification;

    public MvxObservableCollection<MenuItemViewModel> ProfileMenu { get; } = new();

    public ProfileViewModel(ISettingsService settingsService, IAppBadgesService appBadgesService)
    {
        _settingsService = settingsService;
        _appBadgesService = appBadgesService;
        SelectCommand = CreateAsyncCommand<MenuItemViewModel>(Select);
        LoginCommand = CreateAsyncCommand(Login);

        // Subscribing on the main thread lets the handlers change bound properties and the
        // ProfileMenu collection directly.
        _userLoginEventToken = Messenger.SubscribeOnMainThread<LoggedInEvent>(OnUserLoggedIn);
        _userLogoutEventToken = Messenger.SubscribeOnMainThread<LoggedOutEvent>(OnUserLoggedOut);
        _userUpdatedEventToken = Messenger.SubscribeOnMainThread<UserUpdatedEvent>(OnUserUpdated);
        _vouchersDataUpdatedEventToken = Messenger.SubscribeOnMainThread<VouchersDataUpdatedEvent>(OnVouchersDataUpdated);
        _subscriptionsDataUpdatedEventToken = Messenger.SubscribeOnMainThread<SubscriptionsDataUpdatedEvent>(OnSubscriptionsDataUpdated);
        _favoriteHuntsUpdatedEventToken = Messenger.SubscribeOnMainThread<FavoriteHuntsUpdatedEvent>(OnFavoriteHuntsUpdated);
        _appBadgesChangedEventToken = Messenger.SubscribeOnMainThread<AppBadgesChangedEvent>(OnAppBadgesChanged);
    }

    /// <summary>
    /// Shows an environment and build label only outside production, for example "Dev v1.2.345" in
    /// a dev environment. In production it returns null.
    /// </summary>
    public string Environment => ConfigurationService.CurrentEnvironment != AppEnvironment.Prod
        ? $"{ConfigurationService.CurrentEnvironment} v{ConfigurationService.AppVersion}.{ConfigurationService.AppBuild}"
        : null;

    public bool UserLoggedIn
    {
        get => _userLoggedIn;
        private set => SetProperty(ref _userLoggedIn, value);
    }

    public UserViewModel User
    {
        get => _user;
        private set => SetProperty(ref _user, value);
    }

    public int CouponsCount
    {
        get => _couponsCount;
        private set
        {
            // SetProperty returns true only when the value actually changes, so the menu entry is
            // touched only on a real change. If the Coupons entry is absent because the user is
            // logged out or not a hunter, the value stays in the field for the next UpdateMenu.
            if (SetProperty(ref _couponsCount, value))
            {
                var couponsMenuItem = ProfileMenu.FirstOrDefault(x => x.Type == MenuItemType.Coupons);
                if (couponsMenuItem != null)
                    couponsMenuItem.ItemsCount = value;
            }
        }
    }
    
    public int SubscriptionsCount
    {
        get => _subscriptionsCount;
        private set
        {
            if (SetProperty(ref _subscriptionsCount, value))
            {
                var subscriptionMenuItem = ProfileMenu.FirstOrDefault(x => x.Type == MenuItemType.Subscriptions);
                if (subscriptionMenuItem != null)
                    subscriptionMenuItem.ItemsCount = value;
            }
        }
    }

    public int FavotiteHuntsCount
    {
        get => _favotiteHuntsCount;
        private set
        {
            if (SetProperty(ref _favotiteHuntsCount, value))
            {
                var favoritesMenuItem = ProfileMenu.FirstOrDefault(x => x.Type == MenuItemType.FavoriteHunts);
                if (favoritesMenuItem != null)
                    favoritesMenuItem.ItemsCount = value;
            }
        }
    }
    
    public int FinanceCount
    {
        get => _financeCount;
        private set
        {
            if (SetProperty(ref _financeCount, value))
            {
                var financeMenuItem = ProfileMenu.FirstOrDefault(x => x.Type == MenuItemType.Finance);
                if (financeMenuItem != null)
                    financeMenuItem.ItemsCount = value;
            }
        }
    }
    
    public MenuItemsCountType FinanceCountType
    {
        get => _financeCountType;
        private set
        {
            // Finance has two badge properties; the count type is pushed separately, so a Warning
            // or Notification switch updates the entry even when the count is unchanged.
            if (SetProperty(ref _financeCountType, value))
            {
                var financeMenuItem = ProfileMenu.FirstOrDefault(x => x.Type == MenuItemType.Finance);
                if (financeMenuItem != null)
                    financeMenuItem.ItemsCountType = value;
            }
        }
    }

    public override Task Initialize()
    {
        // The menu is built first from the current backing fields. Each count update that follows
        // then writes into the entries it finds in ProfileMenu.
        UpdateMenu();
        UpdateUser();
        UpdateCouponsCount();
        UpdateSubscriptionsCount();
        UpdateFavoritesHuntsCount();
        UpdateFinanceCount();
        return base.Initialize();
    }

    public override void ViewDestroy(bool viewFinishing = true)
    {
        base.ViewDestroy(viewFinishing);
        // When the view is only being torn down and not finishing, the subscriptions are kept so
        // this view model keeps reacting while a new view is attached.
        if (!viewFinishing)
            return;
        _userLoginEventToken?.Dispose();
        _userLogoutEventToken?.Dispose();
        _userUpdatedEventToken?.Dispose();
        _vouchersDataUpdatedEventToken?.Dispose();
        _subscriptionsDataUpdatedEventToken?.Dispose();
        _favoriteHuntsUpdatedEventToken?.Dispose();
        _appBadgesChangedEventToken?.Dispose();
    }

    public IMvxAsyncCommand<MenuItemViewModel> SelectCommand { get; private set; }

    private async Task Select(MenuItemViewModel menuItem)
    {
        // Each menu entry carries its own navigation command, so selecting it just runs that
        // command.
        await menuItem.Command.ExecuteAsync();
    }

    public IMvxAsyncCommand LoginCommand { get; private set; }

    private async Task Login()
    {
        await EnsureUserAuthenticated();
    }

    private void UpdateMenu()
    {
        // Starts empty and grows section by section, so the final order is hunter items, outfitter
        // items, Settings and then Developer. For example, a logged-in hunter in production gets
        // Coupons, Subscriptions, Favorites and Settings.
        var menuItems = Array.Empty<MenuItemViewModel>();

        // All sections are built with fresh commands on every call. Their counts come from the
        // backing fields, so the badges shown so far carry over.
        var hunterItems = new[]
        {
            new MenuItemViewModel(MenuItemType.Coupons, CreateMenuCommand<CouponsViewModel>(), _couponsCount, MenuItemsCountType.Info),
            new MenuItemViewModel(MenuItemType.Subscriptions, CreateMenuCommand<SubscriptionsViewModel>(), _subscriptionsCount, MenuItemsCountType.Info),
            new MenuItemViewModel(MenuItemType.FavoriteHunts, CreateMenuCommand<HuntFavoritesViewModel>(), _favotiteHuntsCount, MenuItemsCountType.Info)
        };
        
        var outfitterItems = new[]
        {
            new MenuItemViewModel(MenuItemType.Finance, CreateMenuCommand<FinanceCategoriesViewModel>(), _financeCount, _financeCountType)
        };

        var settingsItems = new[]
        {
            new MenuItemViewModel(MenuItemType.Settings, CreateMenuCommand<SettingsViewModel>())
        };
        
        var developerItems = new[]
        {
            new MenuItemViewModel(MenuItemType.Developer, CreateMenuCommand<DeveloperListViewModel>())
        };

        // Role sections require both a login and the matching role. A user with both roles gets
        // the hunter and outfitter sections.
        if (AuthenticationService.IsLoggedIn && AccountService.CurrentUserRoles.ContainsHunterRole())
            menuItems = menuItems.Union(hunterItems).ToArray();
        
        if (AuthenticationService.IsLoggedIn && AccountService.CurrentUserRoles.ContainsOutfitterRole())
            menuItems = menuItems.Union(outfitterItems).ToArray();
        
        menuItems = menuItems.Union(settingsItems).ToArray();

        if (ConfigurationService.CurrentEnvironment != AppEnvironment.Prod)
            menuItems = menuItems.Union(developerItems).ToArray();

        // Replaces the collection's contents with the new array, so bound lists show the rebuilt
        // menu.
        ProfileMenu.SwitchTo(menuItems);
    }

    private void UpdateUser()
    {
        UserLoggedIn = AuthenticationService.IsLoggedIn;
        // Falls back to an empty UserViewModel when there is no current user, so bindings never
        // see a null User.
        User = AccountService.CurrentUser != null
            ? new UserViewModel(AccountService.CurrentUser)
            : new UserViewModel();
    }

    private void UpdateCouponsCount()
    {
        // The count is forced to 0 unless a logged-in hunter is present, which also clears the
        // badge after logout.
        CouponsCount = AuthenticationService.IsLoggedIn && AccountService.CurrentUserRoles.ContainsHunterRole()
            ? _settingsService.VouchersCount
            : 0;
    }

    private void UpdateSubscriptionsCount()
    {
        SubscriptionsCount = AuthenticationService.IsLoggedIn && AccountService.CurrentUserRoles.ContainsHunterRole()
            ? _settingsService.SubscriptionsCount
            : 0;
    }
    
    private void UpdateFavoritesHuntsCount()
    {
        FavotiteHuntsCount = AuthenticationService.IsLoggedIn && AccountService.CurrentUserRoles.ContainsHunterRole()
            ? _settingsService.FavoriteHuntIds?.Count() ?? 0
            : 0;
    }
    
    private void UpdateFinanceCount()
    {
        // Only the Profile badge group feeds the Finance badge. With no badge data at all, the
        // count is 0 and the type falls back to Notification. HighSeverity must be exactly true to
        // give Warning.
        var userBadgeGroup = _appBadgesService.Badges?.BadgeGroups?.FirstOrDefault(x => x.Type == BadgeGroupType.Profile);
        FinanceCount = userBadgeGroup?.TotalCount ?? 0;
        FinanceCountType = userBadgeGroup?.HighSeverity == true
            ? MenuItemsCountType.Warning
            : MenuItemsCountType.Notification;
    }

    private IMvxAsyncCommand CreateMenuCommand<TViewModel>()
        where TViewModel : IMvxViewModel
    {
        var type = typeof(TViewModel);
        // The command id is built from the view model's type name; CouponsViewModel, for example,
        // gives "MenuNavigateToCouponsViewModel".
        var commandId = $"MenuNavigateTo{type.Name}";
        return CreateAsyncCommand(commandId, () => NavigationService.Navigate<TViewModel>());
    }

    private void HandleLoginStateChanged()
    {
        // On login or logout this updates the flag, rebuilds the menu for the new roles, and
        // recomputes the coupon and favorite counts. Other counts are left to their own events.
        UserLoggedIn = AuthenticationService.IsLoggedIn;
        UpdateMenu();
        UpdateCouponsCount();
        UpdateFavoritesHuntsCount();
    }
    
    private void OnUserLoggedIn(LoggedInEvent e)
    {
        HandleLoginStateChanged();
    }

    private void OnUserLoggedOut(LoggedOutEvent e)
    {
        HandleLoginStateChanged();
    }

    private void OnUserUpdated(UserUpdatedEvent e)
    {
        // A user update can change roles, so the menu is rebuilt along with the user card.
        UpdateUser();
        UpdateMenu();
    }

    private void OnVouchersDataUpdated(VouchersDataUpdatedEvent e)
    {
        UpdateCouponsCount();
    }
    
    private void OnSubscriptionsDataUpdated(SubscriptionsDataUpdatedEvent e)
    {
        UpdateSubscriptionsCount();
    }
    
    private void OnFavoriteHuntsUpdated(FavoriteHuntsUpdatedEvent e)
    {
        UpdateFavoritesHuntsCount();
    }
    
    private void OnAppBadgesChanged(AppBadgesChangedEvent e)
    {
        UpdateFinanceCount();
    }
}
