/*
 * Screen metric and unit conversion helpers. They read density from the application context or the
 * system resources, convert between dp, sp and pixels, and look up the status bar and action bar
 * heights for an activity. Screen width and height both come from one private helper that queries
 * the window manager, taking a different path before and after Android R.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Java.Lang;
using Math = System.Math;

namespace Selrerix.Mobile.Droid.Infrastructure;

public static class ViewHelper
{
    public static float GetDensity()
    {
        return Application.Context.Resources.DisplayMetrics.Density;
    }
    
    public static int GetScreenWidth() => GetScreenSize().Width;
    public static int GetScreenHeight() => GetScreenSize().Height;

    public static int DpToPx(this int dp) {
        // The result is truncated to an int; at density 2.0, 16 dp gives 32 px.
        return (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, dp, Resources.System.DisplayMetrics);
    }
    
    public static int PxToDp(int px) {
        // Integer truncation loses fractions; at density 2.0, 33 px gives 16 dp.
        return (int)(px / Application.Context.Resources.DisplayMetrics.Density);
    }
    
    public static int SpToPx(int sp) {
        return (int)TypedValue.ApplyDimension(ComplexUnitType.Sp, sp, Resources.System.DisplayMetrics);
    }

    public static int PxToSp(int px) {
        // ScaledDensity includes the user's font scale, so the result follows the current
        // text-size setting.
        return (int)(px / Application.Context.Resources.DisplayMetrics.ScaledDensity);
    }
    
    public static int GetStatusBarHeight(this Activity activity)
    {
        var result = 0;
        // Looks up the platform's own dimension by name; when it is not found, the identifier is 0
        // and the height stays 0.
        var resourceId = activity.Resources.GetIdentifier("status_bar_height", "dimen", "android");
        if (resourceId > 0)
            result = activity.Resources.GetDimensionPixelSize(resourceId);

        return result;
    }
    
    public static int GetToolbarHeight(this Activity activity)
    {
        var tv = new TypedValue();
        var searchHeight = 0;

        // When the theme does not resolve the action bar size attribute, the height stays 0.
        if (activity.Theme.ResolveAttribute(global::Android.Resource.Attribute.ActionBarSize, tv, true))
            searchHeight = TypedValue.ComplexToDimensionPixelSize(tv.Data, activity.Resources.DisplayMetrics);

        return searchHeight;
    }

    private static Size GetScreenSize()
    {
        int width, height;
        var windowManager = Application.Context.GetSystemService(Context.WindowService).JavaCast<IWindowManager>();
        // With no window manager, both dimensions are reported as 0.
        if (windowManager is null) return new Size(0, 0);
        
        if (Build.VERSION.SdkInt >= BuildVersionCodes.R)
        {
            var metrics = windowManager.CurrentWindowMetrics;
            var windowInsets = metrics.WindowInsets;
            // On R and later, navigation bar and cutout insets are removed from the window bounds;
            // for example, 1080x2400 bounds with a 126 px bottom bar give 1080x2274.
            var insets = windowInsets.GetInsetsIgnoringVisibility(WindowInsets.Type.NavigationBars() | WindowInsets.Type.DisplayCutout());

            var insetsWidth = insets.Right + insets.Left;
            var insetsHeight = insets.Top + insets.Bottom;
                
            var b = metrics.Bounds;
            width = b.Width() - insetsWidth;
            height = b.Height() - insetsHeight;
        }
        else
        {
            var size = new Point();
            var display = windowManager.DefaultDisplay;
            // On older versions a missing display leaves the point at 0x0.
            display?.GetSize(size);
            width = size.X;
            height = size.Y;
        }

        return new Size(width, height);
    }
}
