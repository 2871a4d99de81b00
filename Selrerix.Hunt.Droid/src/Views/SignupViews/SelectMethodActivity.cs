/*
 * Sign-up screen for choosing a method. The toolbar title is blank and the status bar uses the
 * progress-view background colour.
 */
using Android.App;
using Selrerix.Hunt.Droid.Infrastructure;
using Selrerix.Hunt.ViewModels.SignupViewModels;

namespace Selrerix.Hunt.Droid.Views.SignupViews
{
    [Activity(
        Label = "@string/app_name",
        Theme = "@style/AppTheme",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class SelectMethodActivity : Activity<SelectMethodViewModel>
    {
        protected override int LayoutResource => Resource.Layout.activity_selectMethod;

        protected override void SetupToolbar()
        {
            base.SetupToolbar();

            // An empty title leaves only the up indicator visible.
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
