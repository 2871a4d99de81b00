using Android.Graphics;

namespace Selrerix.Mobile.Droid.Views.ScheduleCalendar;

/// <summary>
/// Tint of the active grid/list icon and the month title appearance; null keeps the layout's own.
/// </summary>
public class CalendarHeaderStyle
{
    public Color AccentColor { get; set; }
    public int? DateStyleResId { get; set; }
}
