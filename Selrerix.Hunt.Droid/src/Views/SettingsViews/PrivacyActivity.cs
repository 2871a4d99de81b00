/*
 * Privacy screen that names its layout and, after the base toolbar setup, finds the toolbar and
 * titles it "Privacy".
 */
using Android.App;
using Android.Content.PM;
using AndroidX.AppCompat.Widget;
using Selrerix.Hunt.ViewModels.SettingsViewModels;

namespace Selrerix.Hunt.Droid.Views.SettingsViews
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class PrivacyActivity : Activity<PrivacyViewModel>
    {
        protected override int LayoutResource => Resource.Layout.activity_privacy;

        protected override void SetupToolbar()
        {
            base.SetupToolbar();
            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            toolbar.Title = "Privacy";
        }
    }
}
