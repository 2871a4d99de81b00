/*
 * Hosts the app's bottom-tab shell: it boots the platform layers, then swaps one MvvmCross
 * fragment at a time into a frame as tabs are picked. The tab set arrives through SwitchNavigation
 * as two parallel type arrays, which rebuild the menu and reshow the saved or default tab. The
 * selected tab's menu order is kept across recreation, and the same number indexes both the menu
 * and those arrays. Push notifications from the launch intent or a later intent are handed to the
 * view model after a short delay. Tab badge counts are refreshed whenever the view model's
 * AppBadges changes.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;

using AndroidX.Core.Content;
using AndroidX.Core.SplashScreen;

using Google.Android.Material.Badge;
using Google.Android.Material.BottomNavigation;
using Google.Android.Material.Navigation;

using Java.Interop;

using Selrerix.Hunt.Droid.Infrastructure;
using Selrerix.Hunt.Droid.Views.BookingsHunterViews;
using Selrerix.Hunt.Droid.Views.BookingsOutfitterViews;
using Selrerix.Hunt.Droid.Views.CalendarViews;
using Selrerix.Hunt.Droid.Views.HomeViews;
using Selrerix.Hunt.Droid.Views.HuntSearchViews;
using Selrerix.Hunt.Droid.Views.ProfileViews;
using Selrerix.Hunt.Infrastructure;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.ViewModels.BookingsHunterViewModels;
using Selrerix.Hunt.ViewModels.BookingsOutfitterViewModels;
using Selrerix.Hunt.ViewModels.CalendarViewModels;
using Selrerix.Hunt.ViewModels.ChatViewModels;
using Selrerix.Hunt.ViewModels.HomeViewModels;
using Selrerix.Hunt.ViewModels.HuntSearchViewModels;
using Selrerix.Hunt.ViewModels.MainViewModels;
using Selrerix.Hunt.ViewModels.ProfileViewModels;
using Selrerix.Mobile.Droid.Infrastructure;
using Selrerix.Mobile.Infrastructure;
using Timer = Selrerix.Mobile.Infrastructure.Timer;
using Microsoft.Maui.ApplicationModel;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;

namespace Selrerix.Hunt.Droid.Views.MainViews;

[Activity(
    Label = "@string/app_name",
    Theme = "@style/AppTheme.SplashScreen", 
    MainLauncher = true,
    WindowSoftInputMode = SoftInput.AdjustPan,
    LaunchMode=Android.Content.PM.LaunchMode.SingleTask,
    ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
public class MainActivity : Activity<MainViewModel>

#region Public

{
    /// <summary>
    /// Inflated by the base Activity&lt;MainViewModel&gt;; it must contain BottomNavigationView and
    /// frameLayout.
    /// </summary>
    protected override int LayoutResource { get { return Resource.Layout.activity_main; } }

    /// <summary>
    /// Menu item Order of the shown tab, or -1 when none has been shown yet. It is reused as a menu
    /// position and an index into the tab type arrays, so those three orderings must match.
    /// </summary>
    private int _currentNavigationOrder = -1;

    /// <summary>
    /// View model type to fragment type for the current tab set, built by UpdateNavigationTabs. It
    /// stays null until SwitchNavigation has run, so SelectTab depends on that call having happened
    /// first.
    /// </summary>
    private Dictionary<Type, Type> _tabFragmentTypes;
    /// <summary>
    /// Lets ShowNavigationFragment skip re-creating the fragment that is already displayed.
    /// </summary>
    private Type _currentFragmentType;

    private BottomNavigationView _bottomNavigationView;
    public BottomNavigationView BottomNavigationView => _bottomNavigationView;

    /// Setup view, add event listeners and restore state if existed
    protected override void OnCreate(Bundle savedInstanceState)
    {
        // The splash screen is installed before base.OnCreate, which is the order the AndroidX
        // splash API expects.
        SplashScreen.InstallSplashScreen(this);
        
        base.OnCreate(savedInstanceState);
        Microsoft.Maui.ApplicationModel.Platform.Init(this, savedInstanceState);
        // MvvmCross must be set up before ViewModel is read below.
        EnsureInitialized();
        
        
        _bottomNavigationView = FindViewById<BottomNavigationView>(Resource.Id.BottomNavigationView);
        _bottomNavigationView.ItemSelected += BottomNavigationItemSelected;

        // On recreation this restores the tab order so UpdateCurrentNavigation reopens the same
        // tab instead of home.
        _currentNavigationOrder = savedInstanceState != null 
            ? savedInstanceState.GetInt("_currentNavigationOrder", -1)
            : -1;

        // Asks the view model to publish the tab set, which is expected to come back through
        // SwitchNavigation.
        ViewModel.UpdateTabsCommand.Execute();

        ViewModel.PropertyChanged += ViewModelPropertyChanged;
    }

    protected override void OnPostCreate(Bundle? savedInstanceState)
    {
        base.OnPostCreate(savedInstanceState);
        
        // Handles a notification carried by the intent that started the activity.
        CheckPushNotification(Intent);
    }

    protected override void OnNewIntent(Intent? intent)
    {
        base.OnNewIntent(intent);
        
        // With SingleTask launch mode a running instance receives later intents here instead of
        // being recreated, so notifications tapped while the app is open are caught.
        CheckPushNotification(intent);
    }

    /// Store to bundle current selected navigation tab index
    protected override void OnSaveInstanceState(Bundle outState)
    {
        base.OnSaveInstanceState(outState);

        outState.PutInt("_currentNavigationOrder", _currentNavigationOrder);
    }

    /// Unsubscribe from events
    protected override void OnDestroy()
    {
        base.OnDestroy();
        
        _bottomNavigationView.ItemSelected -= BottomNavigationItemSelected;
        
        ViewModel.PropertyChanged -= ViewModelPropertyChanged;
    }

    /// <summary>
    /// Back closes the activity instead of walking back through the tab history.
    /// </summary>
    public override void OnBackPressed() => Finish();
    
    public void SwitchNavigation(Type[] viewModelTypes, Type[] viewTypes)
    {
        // The menu is rebuilt first because UpdateCurrentNavigation reads its items by position.
        UpdateNavigationTabs(viewModelTypes, viewTypes);
        
        UpdateCurrentNavigation(viewModelTypes, viewTypes);
    }
    
    public void SelectTab(Type viewModelType)
    {
        // The position of a view model type among the dictionary keys is taken as the menu
        // position, which assumes keys keep the array order. For example, if the arrays list
        // HomeViewModel and then SearchHuntsViewModel, SearchHuntsViewModel maps to menu item 1.
        var tabs = _tabFragmentTypes.Select(x => x.Key).ToList();
        var index = tabs.IndexOf(viewModelType);
        if (index < 0) return;

        var itemId = _bottomNavigationView.Menu.GetItem(index)?.ItemId;
        if (itemId == null) return;

        // Setting the selected id raises ItemSelected, so BottomNavigationItemSelected shows the
        // fragment.
        _bottomNavigationView.SelectedItemId = itemId.Value;
    }

    #endregion

    #region Private

    /// Get notification action json from bundle and execute it if it is
    private void CheckPushNotification(Intent? intent)
    {
        // The 100 ms delay lets the main view finish loading before ProcessNotificationCommand
        // runs.
        if (HuntNotificationsHelper.CheckIntentPushNotification(intent, out var pushNotification))
        {
            // wait while MainView is loaded and only then process push notification
            Timer.SheduleAction(() =>
            {
                ViewModel.ProcessNotificationCommand.Execute(pushNotification);
            }, 100);
        }
    }

    #region Custom Tab Navigation

    private void BottomNavigationItemSelected(object? sender, NavigationBarView.ItemSelectedEventArgs e)
    {
        // Each menu id is mapped to a fixed view model and fragment pair. The bookings tab picks
        // the outfitter or hunter screen from the user's roles, and any other id throws.
        switch (e.Item.ItemId)
        {
            case Resource.Id.menu_home:
                ShowNavigationFragment(e.Item.ItemId, typeof(HomeViewModel), typeof(HomeFragment));
                break;
            case Resource.Id.menu_hunts:
                ShowNavigationFragment(e.Item.ItemId, typeof(SearchHuntsViewModel), typeof(SearchHuntsFragment));
                break;
            case Resource.Id.menu_calendar:
                ShowNavigationFragment(e.Item.ItemId, typeof(CalendarViewModel), typeof(CalendarFragment));
                break;
            case Resource.Id.menu_chat:
                ShowNavigationFragment(e.Item.ItemId, typeof(ChatsListViewModel), typeof(ChatsListFragment));
                break;
            case Resource.Id.menu_bookings:
                if (ViewModel.UserRoles.ContainsOutfitterRole())
                    ShowNavigationFragment(e.Item.ItemId, typeof(OutfitterBookingsViewModel), typeof(OutfitterBookingsFragment));
                else
                    ShowNavigationFragment(e.Item.ItemId, typeof(HunterBookingsViewModel), typeof(HunterBookingsFragment));
                break;
            case Resource.Id.menu_profile:
                ShowNavigationFragment(e.Item.ItemId, typeof(ProfileViewModel), typeof(ProfileFragment));
                break;
            default:
                throw new NotSupportedException("Navigation Tab is not supported");
        }
    }

    private void ShowNavigationFragment(int menuId, Type viewModelType, Type viewType)
    {
        // Reselecting the tab that is already shown does nothing.
        if (_currentFragmentType == viewType) return;
        
        // The fragment is tagged with its class name, for example "HomeFragment".
        string fragmentTag = viewType.Name;

        MvxViewModelRequest viewModelRequest = new MvxViewModelRequest(viewModelType);

        Java.Lang.Class fragmentClass = Java.Lang.Class.FromType(viewType);

        // The fragment is built through the FragmentFactory from the Java class name, then given
        // its view model by request instead of by normal MvvmCross navigation.
        MvvmCross.Platforms.Android.Views.Fragments.MvxFragment fragment = (MvvmCross.Platforms.Android.Views.Fragments.MvxFragment)SupportFragmentManager.FragmentFactory.Instantiate(fragmentClass.ClassLoader, fragmentClass.Name);
        fragment.LoadViewModelFrom(viewModelRequest, null);

        // CommitAllowingStateLoss keeps the replace from throwing when it runs after state has
        // been saved, for example from a delayed notification.
        SupportFragmentManager.BeginTransaction().Replace(Resource.Id.frameLayout, fragment, fragmentTag).CommitAllowingStateLoss();

        _currentFragmentType = fragment.GetType();

        // Order records the tab for OnSaveInstanceState. The menu id must exist in the current
        // menu or the null-forgiving access throws.
        _currentNavigationOrder = _bottomNavigationView.Menu.FindItem(menuId)!.Order;
    }
    
    #endregion
    
    #region Dynamic Tabs Navigation

    private void UpdateNavigationTabs(Type[] viewModelTypes, Type[] viewTypes)
    {
        // Pairs the arrays by index. A repeated view model type makes ToDictionary throw, and a
        // shorter viewTypes array throws IndexOutOfRangeException.
        _tabFragmentTypes = viewModelTypes
            .Select((k, i) => new { k, i })
            .ToDictionary(x => x.k, x => viewTypes[x.i] );
        
        // The multirole menu is chosen only when the outfitter bookings screen is in the tab set.
        bool containsOutfitterTab = _tabFragmentTypes.Keys.Any(x => x == typeof(OutfitterBookingsViewModel));
        int tabsMenuRes = containsOutfitterTab
            ? Resource.Menu.bottombar_multirole
            : Resource.Menu.bottombar;
        
        // Clearing before inflating keeps the new items from being appended to the old ones.
        _bottomNavigationView.Menu.Clear();
        _bottomNavigationView.InflateMenu(tabsMenuRes);
        
        // Badges are reapplied because the inflated items have none.
        UpdateNavigationTabsBadges();
    }

    private void UpdateCurrentNavigation(Type[] viewModelTypes, Type[] viewTypes)
    {
        // With no saved tab, the first entry in the arrays is shown under the home menu id. This
        // assumes the first entry is the home pair.
        if (_currentNavigationOrder < 0)
        {
            // default first navigation page
            var defaultViewModelType = viewModelTypes[0]; // home
            var defaultViewType = viewTypes[0];
            var defatultNavigationId = Resource.Id.menu_home;

                ShowNavigationFragment(defatultNavigationId, defaultViewModelType, defaultViewType);
        }
        else
        {
            // Selecting the item raises ItemSelected and may show the fragment already. The
            // explicit call below then returns early for the same type, and it still covers the
            // case where no fragment was shown.
            _bottomNavigationView.SelectedItemId = _bottomNavigationView.Menu.GetItem(_currentNavigationOrder).ItemId;
            
            // The saved order indexes both arrays. For example, an order of 2 reopens
            // viewModelTypes[2] with viewTypes[2].
            var savedViewModelType = viewModelTypes[_currentNavigationOrder];
            var savedViewType = viewTypes[_currentNavigationOrder];
            var savedNavigationId = _bottomNavigationView.Menu.GetItem(_currentNavigationOrder).ItemId;
            
            ShowNavigationFragment(savedNavigationId, savedViewModelType, savedViewType);
        }
    }
    
    #endregion 

    #region Notifications Badge

    /// <summary>
    /// Only AppBadges changes cause the badges to be redrawn.
    /// </summary>
    private void ViewModelPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // update badges when settings are changed
        if (e.PropertyName == nameof(ViewModel.AppBadges))
        {
            UpdateNavigationTabsBadges();
        }
    }

    /// Update all navigation tabs badges from View Model 
    private void UpdateNavigationTabsBadges()
    {
        // All six ids are tried because SetNavigationTabBadge skips ids that the inflated menu
        // variant lacks.
        var allBadges = ViewModel.AppBadges;

        // update notifications count in navigation tabs
        SetNavigationTabBadge(Resource.Id.menu_home, allBadges);
        SetNavigationTabBadge(Resource.Id.menu_hunts, allBadges);
        SetNavigationTabBadge(Resource.Id.menu_calendar, allBadges);
        SetNavigationTabBadge(Resource.Id.menu_chat, allBadges);
        SetNavigationTabBadge(Resource.Id.menu_bookings, allBadges);
        SetNavigationTabBadge(Resource.Id.menu_profile, allBadges);
    }

    /// Set notifications count in tab by menu item id with specified badge group type
    private void SetNavigationTabBadge(int itemId, AppBadgesInfo? badges)
    {
        var navigationMenu = _bottomNavigationView.Menu;
        
        var menuItem = navigationMenu.FindItem(itemId);
        if (menuItem == null) return;
        
        // Only chat, profile and, for outfitters, bookings have a badge group. Every other tab
        // gets null, which matches a group only if that group's Type is also null.
        BadgeGroupType? groupType = itemId switch
        {
            Resource.Id.menu_chat => BadgeGroupType.Chats,
            Resource.Id.menu_bookings when ViewModel.UserRoles.ContainsOutfitterRole() => BadgeGroupType.Bookings,
            Resource.Id.menu_profile => BadgeGroupType.Profile,
            _ => null
        };
        
        var group = badges?.BadgeGroups?.FirstOrDefault(x => x.Type == groupType);
        // The badge is shown whenever a matching group exists. For example, a Chats group with
        // TotalCount 3 puts a visible 3 on the chat tab.
        bool badgeVisible = group is not null;
        int badgeCount = group?.TotalCount ?? 0;

        // Colors and offset are reapplied on every call, including when the badge is hidden.
        var navigationBadge = _bottomNavigationView.GetOrCreateBadge(itemId);
        navigationBadge.SetVisible(badgeVisible);

        navigationBadge.BackgroundColor = ContextCompat.GetColor(this, Selrerix.Hunt.Droid.Resource.Color.app_orange);
        navigationBadge.BadgeTextColor = ContextCompat.GetColor(this, Selrerix.Hunt.Droid.Resource.Color.app_white);
        navigationBadge.VerticalOffset = ViewHelper.DpToPx(2);

        navigationBadge.Number = badgeCount;
        
    }

    #endregion

    #endregion

    #region Custom Setup, Lifecycle

    /// <summary>
    /// Ensures the MvvmCross setup singleton exists for this Application and has run, so services
    /// resolve even when this activity is the first to start.
    /// </summary>
    private void EnsureInitialized()
    {
        // make sure MvvmCross was initialized from App.cs to initialize all services
        var setup = MvvmCross.Platforms.Android.Core.MvxAndroidSetupSingleton.EnsureSingletonAvailable(Application);
        setup.EnsureInitialized();
    }

    #endregion
    
    #region Debug

    /// Tests: SetTestsServer tones request
    [Export]
    public string SetTestsServer(string address)
    {
        // Export makes this method callable by name from Java. It returns whatever
        // TestsConfiguration.EnableTestsServer reports for the address.
        return TestsConfiguration.EnableTestsServer(address);
    }
    
    #endregion

}
