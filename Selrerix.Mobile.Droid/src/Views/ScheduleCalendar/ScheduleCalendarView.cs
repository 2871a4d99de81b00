/*
 * Builds its header, grid, event list and add button in code, styles them, and registers itself as
 * the listener of each child. The children report month changes, mode switches, day picks, swipes
 * and event taps back here. Each handler updates the other children and then forwards to the
 * optional ICalendarListener. The event and blocked-day lists are kept here and pushed into the
 * grid when set, while the grid holds the shown month and the picked day that UpdateDayEvents
 * reads back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Selrerix.Mobile.Droid.Views.ScheduleCalendar;

/// <summary>
/// Month calendar of events: the header switches months and grid/list mode, the grid picks a day,
/// and the list below shows the picked day's events (in list mode, the whole month's). An add
/// button asks the listener for a new event.
/// </summary>
[Register("selrerix.mobile.droid.views.scheduleCalendar.ScheduleCalendarView")]
public class ScheduleCalendarView : FrameLayout,
    ICalendarHeaderListener, ICalendarGridListener, ICalendarDayEventsListener
{
    private CalendarHeaderView _headerView;
    private CalendarGridView _gridView;
    private CalendarDayEventsView _dayEventsView;
    private Button _addButton;

    private List<DateTime> _blockedDays;
    private List<CalendarEvent> _calendarEvents;
    private bool _grid = true;

    /// <summary>
    /// Stays null until SetCalendarListener is called, and every forward is null-conditional, so
    /// the month report made during Initialize reaches no listener.
    /// </summary>
    private ICalendarListener _calendarListener;

    /// <summary>
    /// All three constructors run Initialize, so the child views exist before any property setter
    /// touches them.
    /// </summary>
    public ScheduleCalendarView(Context context) : base(context)
    {
        Initialize(context);
    }

    public ScheduleCalendarView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
        Initialize(context);
    }

    public ScheduleCalendarView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
    {
        Initialize(context);
    }

    public List<DateTime> BlockedDays
    {
        get => _blockedDays;
        set
        {
            _blockedDays = value;
            // Blocked days only restyle grid cells; the event list is not refreshed.
            _gridView.BlockedDays = value;
            _gridView.ReloadGrid();
        }
    }

    public List<CalendarEvent> CalendarEvents
    {
        get => _calendarEvents;
        set
        {
            _calendarEvents = value;
            _gridView.CalendarEvents = value;
            _gridView.ReloadGrid();
            // Unlike BlockedDays, new events also refill the list, because the list shows them
            // directly.
            UpdateDayEvents();
        }
    }

    /// <summary>
    /// The first day of the given date's month, with no time of day.
    /// </summary>
    public static DateTime CreateMonthDate(DateTime date) => new DateTime(date.Year, date.Month, 1);

    /// <summary>
    /// The events covering the given day (from the start date to the end date, both inclusive),
    /// in start order; null when there are no events at all.
    /// </summary>
    public static List<CalendarEvent> GetDaysEvents(List<CalendarEvent> events, DateTime date)
    {
        // A null list gives null. Only the date parts are compared, so an event from the 3rd at
        // 10:00 to the 5th at 09:00 is returned for the 3rd, 4th and 5th.
        return events?
            .Where(x => x.StartDate.Date <= date.Date && date.Date <= x.EndDate.Date)
            .OrderBy(x => x.StartDate)
            .ToList();
    }

    public void SetCalendarListener(ICalendarListener listener)
    {
        _calendarListener = listener;
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        if (disposing) _addButton.Click -= AddButtonClick;
    }

    private void Initialize(Context context)
    {
        var content = new LinearLayout(context) { Orientation = Orientation.Vertical };
        AddView(content, new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));

        _headerView = new CalendarHeaderView(context);
        _gridView = new CalendarGridView(context);
        _dayEventsView = new CalendarDayEventsView(context);
        _addButton = new Button(context) { Text = "Add event" };
        _addButton.Click += AddButtonClick;

        content.AddView(_headerView, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
        content.AddView(_gridView, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
        // Zero height with weight 1 gives the list whatever space the header, grid and button
        // leave; when the grid is gone in list mode, the list grows into its space.
        content.AddView(_dayEventsView, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 1f));
        content.AddView(_addButton, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));

        var accentColor = Color.ParseColor("#F26722");
        var grey = Color.ParseColor("#9E9E9E");
        var bold = new StyleSpan(TypefaceStyle.Bold);
        var greyText = new ForegroundColorSpan(grey);
        var blocked = new StrikethroughSpan();

        _headerView.UpdateStyle(new CalendarHeaderStyle { AccentColor = accentColor });
        // Day is not set, so normal days keep a default GridDateStyle; blocked and other-month
        // cells combine the strike-through and grey spans.
        _gridView.UpdateStyle(new CalendarGridStyle
        {
            Today = new GridDateStyle { DateStyleSpans = new Java.Lang.Object[] { bold, new ForegroundColorSpan(accentColor) } },
            AnotherMonthDay = new GridDateStyle { DateStyleSpans = new Java.Lang.Object[] { greyText } },
            BlockedDay = new GridDateStyle { DateStyleSpans = new Java.Lang.Object[] { blocked } },
            BlockedToday = new GridDateStyle { DateStyleSpans = new Java.Lang.Object[] { bold, blocked, new ForegroundColorSpan(accentColor) } },
            BlockedAnotherMonthDay = new GridDateStyle { DateStyleSpans = new Java.Lang.Object[] { greyText, blocked } }
        });
        _dayEventsView.UpdateStyle(new CalendarDayEventsStyle
        {
            EmptyLableText = "No events",
            CalendarEvent = new ListDayEventStyle { BorderColor = grey }
        });

        // Listeners are set before CurrentDate below, so its month report already reaches
        // OnMonthChange.
        _headerView.SetCalendarHeaderListener(this);
        _gridView.SetCalendarGridListener(this);
        _dayEventsView.SetCalendarDayEventsListener(this);

        var today = DateTime.Today;
        // Today is both marked and picked, so the list starts with today's events once the grid is
        // filled.
        _gridView.TodayDate = today;
        _gridView.PickedDate = today;
        // The header range runs from ten years before to ten years after the first day of this
        // month.
        _headerView.MinDate = CreateMonthDate(today).AddYears(-10);
        _headerView.MaxDate = CreateMonthDate(today).AddYears(10);
        // Reports the month back through OnMonthChange, which fills the grid.
        _headerView.CurrentDate = today;
    }

    /// <summary>
    /// Grid mode lists the picked day's events; list mode hides the grid and lists the month's.
    /// </summary>
    private void UpdateDayEvents()
    {
        // Taking month as the first day of a month, list mode keeps every event that overlaps it:
        // one ending on the 1st or starting on the last day counts, one ending the day before does
        // not.
        var month = _gridView.CurrentDate;
        _dayEventsView.DayEvents = _grid
            ? GetDaysEvents(_calendarEvents, _gridView.PickedDate)
            : _calendarEvents?
                .Where(x => x.StartDate.Date < month.AddMonths(1) && x.EndDate.Date >= month)
                .OrderBy(x => x.StartDate)
                .ToList();
        _dayEventsView.ReloadList();
    }

    private void AddButtonClick(object sender, EventArgs e)
    {
        _calendarListener?.OnAddEvent();
    }

    public void OnMonthChange(DateTime dateTime)
    {
        // The grid month is set and reloaded before the list is rebuilt, because UpdateDayEvents
        // reads the month from the grid.
        _gridView.CurrentDate = dateTime;
        _gridView.ReloadGrid();
        UpdateDayEvents();
        _calendarListener?.OnMonthChange(dateTime);
    }

    public void OnAppereanceChange(bool grid)
    {
        _grid = grid;
        // Gone rather than Invisible, so the grid frees its height for the list.
        _gridView.Visibility = grid ? ViewStates.Visible : ViewStates.Gone;
        UpdateDayEvents();
        _calendarListener?.OnAppereanceChange(grid);
    }

    public void OnDatePick(DateTime dateTime)
    {
        // UpdateDayEvents reads the picked day back from the grid instead of taking it from
        // dateTime.
        UpdateDayEvents();
        _calendarListener?.OnDatePick(dateTime);
    }

    public void OnGridSwipe(bool nextMonth)
    {
        // Swipes move the header rather than setting the grid's month here.
        if (nextMonth) _headerView.MoveToNextMonth();
        else _headerView.MoveToPrevMonth();
    }

    public void OnEventSelect(CalendarEvent calendarEvent)
    {
        _calendarListener?.OnEventSelect(calendarEvent);
    }

    public void OnEventsScroll(int dx, int dy)
    {
    }
}
