/*
 * Hosts the developer menu list. The base activity inflates the layout and binds it to
 * DeveloperListViewModel, and the toolbar override then sets the title.
 */
using Android.App;
using Android.Content.PM;
using AndroidX.AppCompat.Widget;
using Selrerix.Hunt.ViewModels.DeveloperViewModels;
using Selrerix.Mobile.Droid.Views;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace Selrerix.Hunt.Droid.Views.DeveloperViews;

[Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
public class DeveloperListActivity : Activity<DeveloperListViewModel>
{
    protected override int LayoutResource => Resource.Layout.activity_developer_list_view;

    protected override void SetupToolbar()
    {
        base.SetupToolbar();
        var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar)!;
        // Unlike the other developer screens, this title comes from a string resource, so it
        // follows the app's resource strings.
        toolbar.SetTitle(Resource.String.Developer);
    }
}
