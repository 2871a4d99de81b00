/*
 * Adjusts an activity's system bars for the theme. This covers the status bar colour, its icon
 * contrast and edge-to-edge layout, plus the colours of the main screen's bottom navigation.
 * UpdateUiByMode runs both adjustments according to night mode, and the other methods can also be
 * called on their own. Status bar changes share SetStatusBarAppearance, and navigation changes
 * share SetBottomNavigationBackground, which acts only on MainActivity.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.Core.Content;
using AndroidX.Core.View;
using Selrerix.Hunt.Droid.Views.MainViews;
using Selrerix.Mobile.Droid.Extensions;
using Selrerix.Mobile.Droid.Infrastructure;
using Google.Android.Material.BottomNavigation;
using System.Runtime;
using static AndroidX.Core.View.WindowInsetsControllerCompat;

namespace Selrerix.Hunt.Droid.Infrastructure;

public static class HuntViewHelper
{
    /// <summary>
    /// Makes the status bar fully transparent and lets content draw behind it. The bar background
    /// flag must be set and translucent status cleared for the transparent colour to take effect.
    /// </summary>
    public static void TransparentStatusBar(this Activity activity, StatusBarState state)
    {
        activity.Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
        activity.Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
        activity.Window.SetStatusBarColor(Color.Transparent);
        WindowCompat.SetDecorFitsSystemWindows(activity.Window, false);
        SetStatusBarAppearance(activity, state);
    }

    public static void UpdateStatusBarByUiMode(Activity activity)
    {
        // Picks one of the two states from whether night mode is active, through a shared helper.
        var statusBarState = Selrerix.Mobile.Droid.Extensions.ViewExtensions.IfNightModeActive(StatusBarState.Light, StatusBarState.Dark, activity);

        UpdateStatusBarState(activity, statusBarState);
    }

    public static void UpdateStatusBarState(Activity activity, StatusBarState state, int? background = null)
    {
        // API 23 is the first level that supports light status bar icons, so older devices keep
        // their default bars.
        if ((int)Build.VERSION.SdkInt < 23)
        {
            // Do nothing for lower versions
            return;
        }

        activity.Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
        activity.Window.ClearFlags(WindowManagerFlags.TranslucentStatus);

        // Without a colour resource id, the window background falls back to white.
        var backgroundColorId = background.HasValue ? ContextCompat.GetColor(Application.Context, background.Value) : (int)Color.White;

        activity.Window.SetStatusBarColor(Color.Transparent);
        activity.Window.DecorView.SetBackgroundColor(new Color(backgroundColorId));
        // Unlike TransparentStatusBar, content stays inset below the status bar, so the decor
        // background set above shows through the transparent bar.
        WindowCompat.SetDecorFitsSystemWindows(activity.Window, true);
        SetStatusBarAppearance(activity, state);
    }

    private static void SetStatusBarAppearance(Activity activity, StatusBarState state)
    {
        var controller = new WindowInsetsControllerCompat(activity.Window, activity.Window.DecorView);
        // A light status bar appearance means dark icons for a light background; any other state
        // gives light icons.
        controller.AppearanceLightStatusBars = state == StatusBarState.Light;
    }

    public static void SetDarkBottomNavigation(this Activity activity)
    {
        SetBottomNavigationBackground(
            activity,
            Resource.Color.colorPrimaryDark,
            Resource.Color.tab_accent_dark,
            Resource.Color.tab_subtitle_accent);
    }

    public static void SetWhiteBottomNavigation(Activity activity)
    {
        SetBottomNavigationBackground(
            activity,
            Resource.Color.tab_subtitle_accent,
            Resource.Color.tab_accent,
            Resource.Color.tab_unselected);
    }

    public static void UpdateBottomNavigationByUiMode(Activity activity)
    {
        if (activity.IsNightModeActive())
        {
            SetDarkBottomNavigation(activity);
        }
        else
        {
            SetWhiteBottomNavigation(activity);
        }
    }

    public static void SetBottomNavigationBackground(Activity activity, int backgroundColorId, int tintColorId, int rippleColorId)
    {
        // Activities other than MainActivity are left untouched, and so is a MainActivity whose
        // navigation view is null.
        var mainActivity = activity as MainActivity;

        if (mainActivity == null)
        {
            return;
        }

        var bottomNavigationView = mainActivity.BottomNavigationView;

        if (bottomNavigationView == null)
        {
            return;
        }

        bottomNavigationView.SetBackgroundColor(new Color(ContextCompat.GetColor(activity, backgroundColorId)));
        bottomNavigationView.ItemTextColor = ContextCompat.GetColorStateList(activity, tintColorId);
        bottomNavigationView.ItemIconTintList = ContextCompat.GetColorStateList(activity, tintColorId);
        // Text and icons share one tint list, while the ripple uses a single colour for every
        // state.
        bottomNavigationView.ItemRippleColor = Android.Content.Res.ColorStateList.ValueOf(new Color(ContextCompat.GetColor(activity, rippleColorId)));
    }

    public static void UpdateUiByMode(Activity activity)
    {
        UpdateStatusBarByUiMode(activity);
        UpdateBottomNavigationByUiMode(activity);
    }
}
