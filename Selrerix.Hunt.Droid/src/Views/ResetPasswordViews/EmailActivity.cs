/*
 * Reset-password screen for entering an email. On creation it lets the window resize for the soft
 * keyboard and opens the keyboard on the email field. The toolbar title is left empty, and the
 * status bar is coloured through HuntViewHelper with primaryDark.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Selrerix.Hunt.Droid.Infrastructure;
using Selrerix.Hunt.ViewModels.ResetPasswordViewModels;
using Selrerix.Mobile.Droid.Extensions;

namespace Selrerix.Hunt.Droid.Views.ResetPasswordViews
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class EmailActivity : Activity<EmailViewModel>
    {
        #region Properties

        protected override int LayoutResource => Resource.Layout.activity_email;

        #endregion

        #region Methods

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // With AdjustResize the layout shrinks when the keyboard opens instead of being
            // covered by it. This matters here because the keyboard is opened right after this
            // call.
            Window.SetSoftInputMode(SoftInput.AdjustResize);
            // Must follow base.OnCreate, because FindViewById can only find the field once the
            // layout is in place.
            FocusEmail();
        }

        protected override void SetupToolbar()
        {
            base.SetupToolbar();

            SupportActionBar.Title = string.Empty;
        }

        protected override void SetupStatusBar()
        {
            // Replaces the base status bar setup entirely, since base is not called; the bar state
            // comes from StatusBarState with the primaryDark colour.
            HuntViewHelper.UpdateStatusBarState(this, StatusBarState, Resource.Color.primaryDark);
        }

        private void FocusEmail()
        {
            var emailEditText = FindViewById<EditText>(Resource.Id.email);
            this.ShowKeyboard(emailEditText);
        }

        #endregion
    }
}
