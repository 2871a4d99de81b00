/*
 * Overlays a red "TEST" label across the top of an activity's window by adding a text view
 * directly to the window's decor view.
 */
using Android.App;
using Android.Graphics;
using Android.Util;
using Android.Views;
using AndroidX.Core.View;

namespace Selrerix.Mobile.Droid.Infrastructure
{
    public static class AppConfigHelper
    {
        public static void AddAppTestLabel(Activity activity)
        {
            var decorView = activity.Window?.DecorView as ViewGroup;
            // If there is no window, or the decor view is not a view group, the label is skipped.
            if (decorView == null)
                return;

            var textView = new global::Android.Widget.TextView(activity);
            textView.Text = "TEST";
            textView.SetTextColor(Color.White);
            textView.SetBackgroundColor(Color.Red);
            textView.SetTextSize(ComplexUnitType.Sp, 12);
            textView.Gravity = GravityFlags.Center;

            var statusBarHeight = ViewHelper.GetStatusBarHeight(activity);
            // A status bar height of zero or less falls back to wrap content for the label's
            // height.
            var layoutParams = new ViewGroup.LayoutParams(
                ViewGroup.LayoutParams.MatchParent,
                statusBarHeight > 0 ? statusBarHeight : ViewGroup.LayoutParams.WrapContent
            );

            textView.LayoutParameters = layoutParams;

            decorView.Post(() =>
            {
                decorView.AddView(textView);
                // Moving the label to the front and giving it a large Z keep it drawn above the
                // decor view's other children.
                textView.BringToFront();
                ViewCompat.SetZ(textView, 10000);
            });
        }
    }
}
