/*
 * Describes one entry in the profile menu: a title and icon key chosen from a menu item type, the
 * command run when the entry is picked, and an optional badge count with its display kind. The
 * title and icon are fixed at construction. ItemsCount and ItemsCountType have public setters, so
 * the profile page can push fresh counts into an existing entry without rebuilding the menu.
 * SetProperty raises change notifications for bound views.
 */
using MvvmCross.Commands;
using Selrerix.Hunt.Models;

namespace Selrerix.Hunt.ViewModels.ProfileViewModels;

public class MenuItemViewModel : ItemViewModel
{
    private string _title;

    private string _iconUrl;

    private int _itemsCount;

    private MenuItemsCountType _itemsCountType;

    /// <summary>
    /// Title and IconUrl are derived from the type here and cannot be changed later, since their
    /// setters are private.
    /// </summary>
    public MenuItemViewModel(MenuItemType type, IMvxAsyncCommand command)
    {
        Title = GetTitle(type);
        IconUrl = GetIcon(type);
        Command = command;
        Type = type;
    }

    /// <summary>
    /// Chains to the two-argument constructor first, then adds the badge values; entries built with
    /// the shorter constructor keep a count of 0 and the enum's default count type.
    /// </summary>
    public MenuItemViewModel(MenuItemType type, IMvxAsyncCommand command, int itemsCount, MenuItemsCountType itemsCountType)
        : this(type, command)
    {
        ItemsCount = itemsCount;
        ItemsCountType = itemsCountType;
    }

    public string Title
    {
        get => _title;
        private set => SetProperty(ref _title, value);
    }

    public string IconUrl
    {
        get => _iconUrl;
        private set => SetProperty(ref _iconUrl, value);
    }

    public int ItemsCount
    {
        get => _itemsCount;
        set => SetProperty(ref _itemsCount, value);
    }

    public MenuItemsCountType ItemsCountType
    {
        get => _itemsCountType;
        set => SetProperty(ref _itemsCountType, value);
    }

    public IMvxAsyncCommand Command { get; }
    
    internal MenuItemType Type { get; }

    private string GetTitle(MenuItemType type)
    {
        switch (type)
        {
            case MenuItemType.Coupons:
                return "Coupons";
            case MenuItemType.Subscriptions:
                return "Subscriptions";
            case MenuItemType.FavoriteHunts:
                return "Favorites";
            case MenuItemType.Settings:
                return "Settings";
            case MenuItemType.Finance:
                return "Finance";
            case MenuItemType.Developer:
                return "Developer";
        }

        // Any type not listed above gets an empty title instead of an exception.
        return string.Empty;
    }

    private string GetIcon(MenuItemType type)
    {
        switch (type)
        {
            case MenuItemType.Coupons:
                return "MenuCouponIcon";
            case MenuItemType.Subscriptions:
                return "MenuSubscriptionIcon";
            case MenuItemType.FavoriteHunts:
                return "MenuFavoriteIcon";
            case MenuItemType.Settings:
                return "MenuSettingsIcon";
            case MenuItemType.Finance:
                return "MenuWalletIcon";
            case MenuItemType.Developer:
                // Developer deliberately shares the Settings icon key; icon values are resource
                // names, not URLs, despite the property name.
                return "MenuSettingsIcon";
        }

        // Unlisted types get an empty icon key.
        return string.Empty;
    }
}
