/*
 * About screen that names its layout and, after the base toolbar setup, finds the toolbar view and
 * titles it "About".
 */
using Android.App;
using Android.Content.PM;
using AndroidX.AppCompat.Widget;
using Selrerix.Hunt.ViewModels.SettingsViewModels;

namespace Selrerix.Hunt.Droid.Views.SettingsViews
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AboutAppActivity : Activity<AboutAppViewModel>
    {
        protected override int LayoutResource => Resource.Layout.activity_about_app;

        protected override void SetupToolbar()
        {
            base.SetupToolbar();
            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            toolbar.Title = "About";
        }
    }
}
