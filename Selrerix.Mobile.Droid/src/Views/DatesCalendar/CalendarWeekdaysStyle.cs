using Android.Graphics;
using AndroidX.RecyclerView.Widget;

namespace Selrerix.Mobile.Droid.Views.DatesCalendar
{
    /// <summary>
    /// Text appearance for the weekday header labels; null keeps the layout's own style.
    /// </summary>
    public class CalendarWeekdaysStyle
    {
        public int? WeekdayStyleResId { get; set; }
    }
}
