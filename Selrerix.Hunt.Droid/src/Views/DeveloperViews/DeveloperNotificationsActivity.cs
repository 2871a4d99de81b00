/*
 * Hosts the developer notifications screen. The base activity inflates the layout and binds it to
 * DeveloperNotificationsViewModel, and the toolbar override then sets a fixed title.
 */
using Android.App;
using Android.Content.PM;
using AndroidX.AppCompat.Widget;
using Selrerix.Hunt.ViewModels.DeveloperViewModels;
using Selrerix.Mobile.Droid.Views;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace Selrerix.Hunt.Droid.Views.DeveloperViews;

[Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
public class DeveloperNotificationsActivity : Activity<DeveloperNotificationsViewModel>
{
    protected override int LayoutResource => Resource.Layout.activity_developer_notifications_view;

    protected override void SetupToolbar()
    {
        base.SetupToolbar();
        var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar)!;
        // This literal overwrites any title the base setup applied and does not come from a string
        // resource.
        toolbar.Title = "Notifications";
    }
}
