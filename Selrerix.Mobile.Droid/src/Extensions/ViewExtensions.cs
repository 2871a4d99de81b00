/*
 * Extension helpers for Android activities, contexts, views and drawables. They show and hide the
 * soft keyboard through the input method service, read the night-mode bits of the UI
 * configuration, fade views in and out, compute a color's luminance and render a drawable into a
 * bitmap. IfNightModeActive builds on IsNightModeActive to choose one of two values; the other
 * methods stand alone.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Locations;
using Android.OS;
using Android.Views;
using Android.Views.Animations;
using Android.Views.InputMethods;
using AndroidX.Core.Graphics;
using Math = System.Math;

namespace Selrerix.Mobile.Droid.Extensions;

public static class ViewExtensions
{
    public static void ShowKeyboard(this Activity activity, View focusView)
    {
        focusView.RequestFocus();
        var imm = (InputMethodManager) activity.GetSystemService(Context.InputMethodService);
        imm.ShowSoftInput(focusView, ShowFlags.Implicit);
    }

    public static void HideKeyboard(this Activity activity, View focusView = null)
    {
        // When no view is passed, the window's focused view supplies the token; with neither,
        // there is nothing to hide.
        var currentFocus = focusView ?? activity.Window.CurrentFocus;
        if (currentFocus is null) return;

        // Only an explicitly passed view loses focus; the window's own focused view is left
        // focused.
        focusView?.ClearFocus();
        var imm = (InputMethodManager) activity.GetSystemService(Context.InputMethodService);
        imm.HideSoftInputFromWindow(currentFocus.WindowToken, HideSoftInputFlags.None);
    }
    
    public static bool IsNightModeActive(this Context context)
    {
        // Below Android Q this reports false no matter what the configuration says.
        if (Build.VERSION.SdkInt >= BuildVersionCodes.Q)
        {
            // Masking keeps only the night bits of UiMode, so other mode flags such as the device
            // type do not affect the comparison.
            var currentNightMode = context.Resources.Configuration.UiMode & UiMode.NightMask;
            var isNightModeOn = currentNightMode == UiMode.NightYes;
            return isNightModeOn;
        }

        return false;
    }
    
    public static T IfNightModeActive<T>(this T value, T otherValue, Context context)
    {
        return context.IsNightModeActive() ? otherValue : value; 
    }
    
    public static void SetVisibilityAnimated(this View view, bool visible, long duration = 300)
    {
        // A fade still running is never interrupted, so a call made during an animation is ignored
        // rather than queued.
        if (view.Animation is not null && !view.Animation.HasEnded) return;

        if (visible && view.Visibility == ViewStates.Gone)
        {
            var animation = new AlphaAnimation(0f, 1f) { Duration = duration };
            view.StartAnimation(animation);
            // The view becomes visible right after the fade-in starts, so the alpha animation is
            // what the user sees.
            view.Visibility = ViewStates.Visible;
        }
        else if (!visible && view.Visibility == ViewStates.Visible)
        {
            var animation = new AlphaAnimation(1f, 0f) { Duration = duration };
            view.StartAnimation(animation);
            // Gone is set only when the fade-out finishes, so the view stays laid out while it
            // fades.
            animation.AnimationEnd += (s, e) =>
            {
                view.Visibility = ViewStates.Gone;
            };
        }
    }
    
    public static double GetColorBrightness(this Color color) => ColorUtils.CalculateLuminance(color);
    
    public static Bitmap ToBitmap(this Drawable drawable)
    {
        // A BitmapDrawable returns its existing bitmap instead of a new rendering.
        if (drawable is BitmapDrawable bitmap)
            return bitmap.Bitmap;

        // The bitmap takes the drawable's intrinsic size, and the bounds are set to cover the
        // whole canvas before drawing.
        var result = Bitmap.CreateBitmap(drawable.IntrinsicWidth, drawable.IntrinsicHeight, Bitmap.Config.Argb8888);
        var canvas = new Canvas(result);
        drawable.SetBounds(0, 0, canvas.Width, canvas.Height);
        drawable.Draw(canvas);

        return result;
    }
}
