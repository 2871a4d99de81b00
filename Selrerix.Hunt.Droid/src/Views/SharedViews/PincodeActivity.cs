/*
 * Portrait pin code entry screen bound to its view model. On creation it sets the window to resize
 * for the soft keyboard, restyles the digit boxes inside the Pinview, and shows the keyboard on
 * its first child so typing can start at once. The toolbar title is blanked, and the status bar is
 * colored through the shared helper.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Selrerix.Hunt.Droid.Infrastructure;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Selrerix.Mobile.Droid.Extensions;
using Com.Goodiebag.Pinview;
using Google.Android.Material.AppBar;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Selrerix.Hunt.Droid.Views.SharedViews;

[Activity(
    Label = "@string/app_name",
    Theme = "@style/AppTheme",
    ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
public class PincodeActivity : Activity<PincodeViewModel>
{
    protected override int LayoutResource => Resource.Layout.activity_pincode;

    protected override void OnCreate(Android.OS.Bundle bundle)
    {
        base.OnCreate(bundle);
        // Resizing the window when the keyboard opens keeps the layout within the area left above
        // it.
        Window.SetSoftInputMode(SoftInput.AdjustResize);
        StylePincode();
        FocusPincode();
    }
    
    protected override void SetupToolbar()
    {
        base.SetupToolbar();
        SupportActionBar.Title = string.Empty;
    }

    protected override void SetupStatusBar()
    {
        HuntViewHelper.UpdateStatusBarState(this, StatusBarState, Resource.Color.canas);
    }

    private void StylePincode()
    {
        var pincodeView = FindViewById<Pinview>(Resource.Id.pincode_view);
        for (var i = 0; i < pincodeView.ChildCount; i++)
        {
            // Only EditText children are restyled; any other child of the Pinview is left
            // untouched.
            if (pincodeView.GetChildAt(i) is EditText view)
            {
                view.Typeface = Typeface.Default;
                // The TextSize setter takes scaled pixels, so 26 follows the user's font scale.
                view.TextSize = 26;
            }
        }
    }
    
    private void FocusPincode()
    {
        var pincodeView = FindViewById<Pinview>(Resource.Id.pincode_view);
        // Focus goes to child 0, whichever view that is; with no children GetChildAt returns null.
        var firstControl = pincodeView.GetChildAt(0);
        this.ShowKeyboard(firstControl);
    }
}
