/*
 * Listener contracts for a schedule calendar. There are separate interfaces for the header (month
 * change and grid appearance toggle), the month grid (date picks and swipes), and the month and
 * day event lists (event selection and scroll offsets). One combined listener gathers the header,
 * grid and selection callbacks and adds an add-event request.
 */
using System;

namespace Selrerix.Mobile.Droid.Views.ScheduleCalendar;

public interface ICalendarHeaderListener
{
    void OnMonthChange(DateTime dateTime);
    void OnAppereanceChange(bool grid);
}

public interface ICalendarGridListener
{
    void OnDatePick(DateTime dateTime);
    /// <summary>
    /// A true value means a swipe toward the next month; false means toward the previous one.
    /// </summary>
    void OnGridSwipe(bool nextMonth);
}

public interface ICalendarMonthEventsListener
{
    void OnEventSelect(CalendarEvent calendarEvent);
    void OnEventsScroll(int dx, int dy);
}

public interface ICalendarDayEventsListener
{
    void OnEventSelect(CalendarEvent calendarEvent);
    void OnEventsScroll(int dx, int dy);
}

public interface ICalendarListener
{
    void OnMonthChange(DateTime dateTime);
    void OnAppereanceChange(bool grid);
    void OnDatePick(DateTime dateTime);
    void OnEventSelect(CalendarEvent calendarEvent);
    void OnAddEvent();
}
