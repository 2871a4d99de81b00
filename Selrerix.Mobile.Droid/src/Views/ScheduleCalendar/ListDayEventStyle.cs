using Android.Graphics;

namespace Selrerix.Mobile.Droid.Views.ScheduleCalendar;

/// <summary>
/// Look of one event row: title and date appearances, border colour, row background and the
/// avatar shown when the event has no picture.
/// </summary>
public class ListDayEventStyle
{
    public int? EventTitleStyleResId { get; set; }
    public int? EventDateStyleResId { get; set; }
    public Color BorderColor { get; set; }
    public int? BackgroundResId { get; set; }
    public int? AvatarPlaceholderResId { get; set; }
}
