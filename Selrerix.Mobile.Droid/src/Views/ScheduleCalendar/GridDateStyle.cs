namespace Selrerix.Mobile.Droid.Views.ScheduleCalendar;

/// <summary>
/// Look of one kind of grid cell: text appearances, spans over the day number and the normal and
/// picked backgrounds. Null values leave the cell as it is.
/// </summary>
public class GridDateStyle
{
    public int? DateStyleResId { get; set; }
    public int? MoreEventsStyleResId { get; set; }
    public Java.Lang.Object[] DateStyleSpans { get; set; }
    public int? BackgroundResId { get; set; }
    public int? PickedBackgroundResId { get; set; }
}
