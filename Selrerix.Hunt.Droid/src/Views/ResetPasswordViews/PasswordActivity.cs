/*
 * Reset-password screen for entering the new password. It works like the email step: the window
 * resizes for the soft keyboard, the password field gets focus with the keyboard open, the toolbar
 * title is blank, and the status bar uses primaryDark through HuntViewHelper.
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
    public class PasswordActivity : Activity<PasswordViewModel>
    {
        #region Properties

        protected override int LayoutResource => Resource.Layout.activity_reset_password;

        #endregion

        #region Methods

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Resize mode keeps the form above the keyboard, which FocusPassword opens immediately
            // afterwards.
            Window.SetSoftInputMode(SoftInput.AdjustResize);
            // Called after base.OnCreate so the password field can be looked up in the layout.
            FocusPassword();
        }

        protected override void SetupToolbar()
        {
            base.SetupToolbar();

            SupportActionBar.Title = string.Empty;
        }

        protected override void SetupStatusBar()
        {
            // Base is not called, so this is the only status bar setup for the screen.
            HuntViewHelper.UpdateStatusBarState(this, StatusBarState, Resource.Color.primaryDark);
        }

        private void FocusPassword()
        {
            // The layout must contain an EditText with the password id, or the lookup returns null
            // before ShowKeyboard is called.
            var passwordEditText = FindViewById<EditText>(Resource.Id.password);
            this.ShowKeyboard(passwordEditText);
        }

        #endregion
    }
}
