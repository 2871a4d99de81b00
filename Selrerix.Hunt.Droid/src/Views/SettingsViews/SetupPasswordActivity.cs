/*
 * Setup-password screen that names its layout and, after the base toolbar setup, finds the toolbar
 * and gives it a fixed English title.
 */
using Android.App;
using Android.Content.PM;
using AndroidX.AppCompat.Widget;
using Selrerix.Hunt.ViewModels.SettingsViewModels;

namespace Selrerix.Hunt.Droid.Views.SettingsViews
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SetupPasswordActivity : Activity<SetupPasswordViewModel>
    {
        protected override int LayoutResource => Resource.Layout.activity_setup_password;

        protected override void SetupToolbar()
        {
            base.SetupToolbar();
            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            toolbar.Title = "Setup password";
        }
    }
}
