/*
 * Holds the month-title text appearance resource and the nested styling for each month's day grid.
 */
using Android.Graphics;
using AndroidX.RecyclerView.Widget;

namespace Selrerix.Mobile.Droid.Views.DatesCalendar
{
    public class CalendarMonthsStyle
    {
        public int? MonthTitleResId { get; set; }
        public DaysStyle DaysStyle { get; set; } = new DaysStyle();
    }
}
