namespace Selrerix.Mobile.Droid.Views.ScheduleCalendar;

/// <summary>
/// Weekday label appearance plus the cell styles for normal, today and other-month days, each with
/// a blocked variant.
/// </summary>
public class CalendarGridStyle
{
    public int? WeekdayStyleResId { get; set; }
    public GridDateStyle Day { get; set; } = new GridDateStyle();
    public GridDateStyle Today { get; set; } = new GridDateStyle();
    public GridDateStyle AnotherMonthDay { get; set; } = new GridDateStyle();
    public GridDateStyle BlockedDay { get; set; } = new GridDateStyle();
    public GridDateStyle BlockedToday { get; set; } = new GridDateStyle();
    public GridDateStyle BlockedAnotherMonthDay { get; set; } = new GridDateStyle();
}
