/*
 * A ViewPager that catches IllegalArgumentException from the base touch interception and then
 * declines to intercept, so the event goes to the page instead of the exception escaping.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using AndroidX.ViewPager.Widget;

namespace Selrerix.Hunt.Droid.Views.SharedViews
{
    public class MediaCarouselViewPager : ViewPager
    {
        public MediaCarouselViewPager(
            Context context)
            : base(context)
        {
        }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            try
            {
                return base.OnInterceptTouchEvent(ev);
            }
            catch (Java.Lang.IllegalArgumentException)
            {
                return false;
            }
        }
    }
}
