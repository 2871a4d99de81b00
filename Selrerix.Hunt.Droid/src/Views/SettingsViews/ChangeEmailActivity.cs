/*
 * Change-email screen: after the base toolbar setup it titles the toolbar, and on each resume it
 * focuses the email field and opens the keyboard.
 */
using Android.App;
using Android.Content.PM;
using AndroidX.AppCompat.Widget;
using Selrerix.Hunt.Droid.Views.SharedViews;
using Selrerix.Hunt.ViewModels.SettingsViewModels;
using Selrerix.Mobile.Droid.Extensions;

namespace Selrerix.Hunt.Droid.Views.SettingsViews
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ChangeEmailActivity : Activity<ChangeEmailViewModel>
    {
        protected override int LayoutResource => Resource.Layout.activity_change_email;

        protected override void SetupToolbar()
        {
            base.SetupToolbar();
            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            toolbar.Title = "Change email";
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Done in OnResume rather than OnCreate, so the keyboard reopens on the email field
            // every time the screen returns to the front.
            FocusEmail();
        }

        private void FocusEmail()
        {
            var email = FindViewById<ValidationEditTextView>(Resource.Id.email);
            this.ShowKeyboard(email);
        }
    }
}
