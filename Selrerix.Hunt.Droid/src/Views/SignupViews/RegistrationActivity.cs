/*
 * First registration step: the toolbar title is blank and the status bar uses the progress-view
 * background colour.
 */
using Android.App;
using Android.Views;
using Selrerix.Hunt.Droid.Infrastructure;
using Selrerix.Hunt.ViewModels.SignupViewModels;

namespace Selrerix.Hunt.Droid.Views.SignupViews
{
    [Activity(
        Label = "@string/app_name",
        Theme = "@style/AppTheme",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class RegistrationActivity : Activity<RegistrationViewModel>
    {
        protected override int LayoutResource => Resource.Layout.activity_registration;

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            // AdjustResize shrinks the window when the soft keyboard opens, so the form's inputs
            // stay reachable.
            Window.SetSoftInputMode(SoftInput.AdjustResize);
        }

        protected override void SetupToolbar()
        {
            base.SetupToolbar();

            // Blanks the title so the toolbar shows only its navigation icon.
            SupportActionBar.Title = string.Empty;
        }

        protected override void SetupStatusBar()
        {
            HuntViewHelper.UpdateStatusBarState(
                this,
                StatusBarState,
                Resource.Color.progressViewBackground);
        }
    }
}
