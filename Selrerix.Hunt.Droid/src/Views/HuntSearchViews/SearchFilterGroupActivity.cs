/*
 * Edits one filter group, titled from its view model. The options menu offers reset, and Home and
 * Back both close through CloseCommand.
 */
using Android.App;
using Android.Content.PM;
using Selrerix.Hunt.Droid.Infrastructure;
using Selrerix.Hunt.ViewModels.HuntSearchViewModels;

namespace Selrerix.Hunt.Droid.Views.HuntSearchViews;

[Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
public class SearchFilterGroupActivity : Activity<SearchFilterGroupViewModel>
{
    protected override int LayoutResource => Resource.Layout.activity_search_filter_group_view;

    protected override int? OptionsMenuResource => Resource.Menu.menu_search_group;

    protected override void SetupStatusBar()
    {
        // The status bar is drawn in black here instead of using the base setup.
        HuntViewHelper.UpdateStatusBarState(this, StatusBarState, Resource.Color.black);
    }

    protected override void SetupToolbar()
    {
        base.SetupToolbar();
        // The title is read once when the toolbar is set up, so later changes to ViewModel.Title
        // do not show.
        SupportActionBar!.Title = ViewModel.Title;
    }

    public override bool OnOptionsItemSelected(IMenuItem item)
    {
        switch (item.ItemId)
        {
            case Android.Resource.Id.Home:
                // Home runs the same close command as Back.
                ViewModel.CloseCommand.Execute();
                return true;
            case Resource.Id.reset:
                ViewModel.ResetCommand.Execute();
                return true;
            default:
                return base.OnOptionsItemSelected(item);
        }
    }

    public override void OnBackPressed()
    {
        // The base is not called, so Back never finishes the activity by itself; closing is left
        // to the view model.
        ViewModel.CloseCommand.Execute();
    }
}
