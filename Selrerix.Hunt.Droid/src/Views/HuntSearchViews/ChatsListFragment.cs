/*
 * Lists chats inside a fragment whose menu offers search and a support action. The menu setup
 * finds both items and wires the search box to the view model's filter. Cleanup removes that
 * handler again, and each resume reapplies the mode-dependent UI on the host activity.
 */
using AndroidX.AppCompat.Widget;
using Selrerix.Hunt.Droid.Infrastructure;
using Selrerix.Hunt.Droid.Views.SharedViews;
using Selrerix.Hunt.ViewModels.ChatViewModels;
using Selrerix.Mobile.Droid.Infrastructure;
using MvvmCross.Platforms.Android.Views.Fragments;
using Fragment = AndroidX.Fragment.App.Fragment;
using SearchView = AndroidX.AppCompat.Widget.SearchView;

namespace Selrerix.Hunt.Droid.Views.HuntSearchViews;

public class ChatsListFragment : Fragment<ChatsListViewModel>
{
    protected override int LayoutResource => Resource.Layout.fragment_chats_list_view;
    /// <summary>
    /// Both menu items and the search view are captured in OnCreateMenu and stay null until the
    /// menu is built.
    /// </summary>
    private IMenuItem? _supportItem;
    private IMenuItem? _searchItem;
    private SearchView? _searchView;

    protected override int? OptionsMenuResource => Resource.Menu.menu_search_chat_view;

    public override View OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
    {
        var view = base.OnCreateView(inflater, container, savedInstanceState);

        var dataPanelView = view!.FindViewById<DataPanelView>(Resource.Id.dataPanelView)!;
        // The data panel repeats this placeholder chat row while the list loads.
        dataPanelView.LoadingItemLayoutId = Resource.Layout.view_chat_item_loading;

        return view;
    }

    public override void OnResume()
    {
        base.OnResume();
        // This runs on every resume, not just on creation, so the UI matches the current mode
        // after returning to the fragment.
        HuntViewHelper.UpdateUiByMode(Activity!);
    }

    protected override void Cleanup()
    {
        base.Cleanup();
        // The handler is removed only when the menu was built; otherwise _searchView is still null
        // and nothing was subscribed.
        if (_searchView != null)
        {
            _searchView.QueryTextChange -= SearchQueryTextChange;
        }
    }

    protected override void SetupToolbar(View view)
    {
        base.SetupToolbar(view);
        BindableActivity.SupportActionBar!.Title = ResourceHelper.GetResourceString(Resource.String.Chat);
    }

    public override void OnCreateMenu(IMenu menu, MenuInflater menuInflater)
    {
        base.OnCreateMenu(menu, menuInflater);
        _supportItem = menu.FindItem(Resource.Id.support);
        _searchItem = menu.FindItem(Resource.Id.search);

        // The cast yields null if the action view is not an AndroidX SearchView, and the next line
        // then fails.
        _searchView = _searchItem!.ActionView as SearchView;
        _searchView!.QueryHint = ResourceHelper.GetResourceString(Resource.String.SearchChat);

        // Cleanup removes this subscription, which keeps the pair balanced.
        _searchView.QueryTextChange += SearchQueryTextChange;
    }

    public override bool OnMenuItemSelected(IMenuItem menuItem)
    {
        // The support item is handled here by starting a new chat and consuming the event; every
        // other item goes to the base.
        if (menuItem.ItemId == _supportItem!.ItemId)
        {
            ViewModel.StartNewChatCommand.Execute();
            return true;
        }

        return base.OnMenuItemSelected(menuItem);
    }

    private void SearchQueryTextChange(object? sender, SearchView.QueryTextChangeEventArgs e)
    {
        // Each text change, including clearing the box to empty text, is pushed straight into
        // SearchFilter.
        ViewModel.SearchFilter = e.NewText;
    }
}
