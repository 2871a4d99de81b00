/*
 * Sets the status bar's icon appearance and, optionally, its background color for a window.
 */
using Android.Graphics;
using Android.OS;
using Android.Views;
using AndroidX.Core.View;

namespace Selrerix.Mobile.Droid.Infrastructure;

public enum StatusBarStyle { Light, Dark }
    
public static class StatusBarHelper
{
    public static void SetStatusBarStyle(Window window, StatusBarStyle style, Color? backgroundColor = null)
    {
        // The icon appearance is changed only on Android M and later; the background color is
        // applied on any version.
        if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
        {
            var windowInsetsController = new WindowInsetsControllerCompat(window, window.DecorView);
            // Dark style requests light-status-bar appearance, which draws dark icons; Light style
            // leaves the icons light.
            windowInsetsController.AppearanceLightStatusBars = style == StatusBarStyle.Dark;
        }

        if (backgroundColor is not null)
            window.SetStatusBarColor((Color) backgroundColor);
    }
}
