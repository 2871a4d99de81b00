namespace Selrerix.Mobile.Droid.Views.ScheduleCalendar;

/// <summary>
/// Text and appearance of the empty-list label plus the style of each event row.
/// </summary>
public class CalendarDayEventsStyle
{
    public string EmptyLableText { get; set; }
    public int? EmptyLableStyleResId { get; set; }
    public ListDayEventStyle CalendarEvent { get; set; } = new ListDayEventStyle();
}
