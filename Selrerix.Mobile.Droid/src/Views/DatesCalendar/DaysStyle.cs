/*
 * Groups the colors passed to every day cell with three per-category text styles; DaysView picks
 * blocked, then selected, then plain for each day.
 */
using Android.Graphics;
using AndroidX.RecyclerView.Widget;

namespace Selrerix.Mobile.Droid.Views.DatesCalendar
{
    public class DaysStyle
    {
        public Color AccentColor { get; set; }
        public Color SelectBackgroundColor { get; set; }
        public DayStyle Day { get; set; } = new DayStyle();
        public DayStyle BlockedDay { get; set; } = new DayStyle();
        public DayStyle SelectedDay { get; set; } = new DayStyle();
    }
}
