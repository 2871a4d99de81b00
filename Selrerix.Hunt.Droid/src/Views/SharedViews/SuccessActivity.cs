/*
 * Portrait success screen bound to its view model, with the status bar colored through the shared
 * helper. Back is routed to the close command without calling the base handler, so the default
 * finish on back does not run.
 */
using Android.App;
using Android.Graphics;
using Selrerix.Hunt.Droid.Infrastructure;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Google.Android.Material.AppBar;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Selrerix.Hunt.Droid.Views.SharedViews;

[Activity(
    Label = "@string/app_name",
    Theme = "@style/AppTheme",
    ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
public class SuccessActivity : Activity<SuccessViewModel>
{
    protected override int LayoutResource => Resource.Layout.activity_success;

    protected override void SetupStatusBar()
    {
        HuntViewHelper.UpdateStatusBarState(this, StatusBarState, Resource.Color.canas);
    }

    public override void OnBackPressed()
    {
        ViewModel.CloseCommand.Execute();
    }
}
