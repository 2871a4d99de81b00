/*
 * Holds an optional text appearance resource for one category of day cell.
 */
using Android.Graphics;
using AndroidX.RecyclerView.Widget;

namespace Selrerix.Mobile.Droid.Views.DatesCalendar
{
    public class DayStyle
    {
        public int? TextResId { get; set; }
    }
}
