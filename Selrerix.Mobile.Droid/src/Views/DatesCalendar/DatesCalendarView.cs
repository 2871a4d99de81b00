/*
 * Combines the weekday header and the month list into one calendar for picking a date range.
 * Construction inflates both, registers this view as the day listener of the months view, and
 * turns XML attributes into style objects that are pushed down to them. Month and day bounds pass
 * straight through to the months view, while the picked start and end are also kept here. Each
 * pick runs through OnDayPick, which decides whether it starts a new range or closes the current
 * one, pushes the result down to the grids, and then reports it to the calendar listener.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Selrerix.Mobile.Droid;

namespace Selrerix.Mobile.Droid.Views.DatesCalendar
{
    [Register("selrerix.mobile.droid.views.datesCalendar.DatesCalendarView")]
    public class DatesCalendarView : FrameLayout, IDaysListener
    {
        public DatesCalendarView(Context context) : base(context)
        {
            Initialize(context, null);
        }

        public DatesCalendarView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context, attrs);
        }

        public DatesCalendarView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(context, null);
        }

        public DateTime? MinMonth
        {
            get => _monthsView.MinMonth;
            set => _monthsView.MinMonth = value;
        }

        public DateTime? MaxMonth
        {
            get => _monthsView.MaxMonth;
            set => _monthsView.MaxMonth = value;
        }

        public DateTime? MinDay
        {
            get => _monthsView.MinDay;
            set => _monthsView.MinDay = value;
        }

        public DateTime? MaxDay
        {
            get => _monthsView.MaxDay;
            set => _monthsView.MaxDay = value;
        }

        public DateTime? StartDay
        {
            get => _startDay;
            set
            {
                // Setting the same value again skips the push to the months view.
                if (_startDay == value) return;
                _startDay = value?.Date;
                _monthsView.StartDay = _startDay;
            }
        }

        public DateTime? EndDay
        {
            get => _endDay;
            set
            {
                if (_endDay == value) return;
                _endDay = value?.Date;
                _monthsView.EndDay = _endDay;
            }
        }

        public void SetCalendarListener(ICalendarListener listener)
        {
            _calendarListener = listener;
        }

        private void Initialize(Context context, IAttributeSet attrs)
        {
            _rootView = Inflate(context, Resource.Layout.layout_dates_calendar, this);
            _weekdaysView = _rootView.FindViewById<CalendarWeekdaysView>(Resource.Id.calendar_weekdays);
            _monthsView = _rootView.FindViewById<CalendarMonthsView>(Resource.Id.calendar_months);
            // Registering this view means picked days come back to OnDayPick.
            _monthsView.SetDaysListener(this);

            if (attrs != null)
            {
                // When an attribute is absent, colors fall back to 0 and resource ids to -1.
                var styleTypedArray = context.Theme.ObtainStyledAttributes(attrs, Resource.Styleable.DatesCalendarView, 0, 0);
                var accentColor =
                    styleTypedArray.GetColor(Resource.Styleable.DatesCalendarView_accentColor, 0);
                var selectBackgroundColor =
                    styleTypedArray.GetColor(Resource.Styleable.DatesCalendarView_selectBackgroundColor, 0);
                var weekdayTitleResId =
                    styleTypedArray.GetResourceId(Resource.Styleable.DatesCalendarView_weekdayTitle, -1);
                var monthTitleResId =
                    styleTypedArray.GetResourceId(Resource.Styleable.DatesCalendarView_monthTitle, -1);
                var dayTextResId =
                    styleTypedArray.GetResourceId(Resource.Styleable.DatesCalendarView_dayText, -1);
                var dayBlockedTextResId =
                    styleTypedArray.GetResourceId(Resource.Styleable.DatesCalendarView_dayBlockedText, -1);
                var daySelectedTextResId =
                    styleTypedArray.GetResourceId(Resource.Styleable.DatesCalendarView_daySelectedText, -1);

                _weekdaysStyle = new CalendarWeekdaysStyle();
                // Ids that are not positive, including the -1 default, become null so the child
                // views keep their layout appearance.
                _weekdaysStyle.WeekdayStyleResId = weekdayTitleResId > 0 ? (int?) weekdayTitleResId : null;
                _weekdaysView.UpdateStyle(_weekdaysStyle);

                _monthsStyle = new CalendarMonthsStyle();
                _monthsStyle.MonthTitleResId = monthTitleResId > 0 ? (int?) monthTitleResId : null;
                _monthsStyle.DaysStyle.AccentColor = accentColor;
                _monthsStyle.DaysStyle.SelectBackgroundColor = selectBackgroundColor;
                _monthsStyle.DaysStyle.Day.TextResId = dayTextResId > 0 ? (int?) dayTextResId : null;
                _monthsStyle.DaysStyle.BlockedDay.TextResId = dayBlockedTextResId > 0 ? (int?) dayBlockedTextResId : null;
                _monthsStyle.DaysStyle.SelectedDay.TextResId = daySelectedTextResId > 0 ? (int?) daySelectedTextResId : null;
                _monthsView.UpdateStyle(_monthsStyle);

                // Returns the typed array to the framework; every value has to be read before this
                // call.
                styleTypedArray.Recycle();
            }
        }

        public void OnDayPick(DateTime day)
        {
            // Starts a new range when nothing is picked, when the day is on or before the start,
            // or when a full range already exists; otherwise the day closes the range. Example:
            // with the start on the 10th, picking the 15th sets the end; picking the 5th after
            // that makes it the new start and clears the end.
            if (_startDay == null || day <= _startDay || _startDay != null && _endDay != null)
            {
                StartDay = day;
                EndDay = null;
            }
            else
            {
                EndDay = day;
            }

            // Reports only after both fields are updated, so the listener sees a null end while
            // only a start is picked.
            _calendarListener?.OnDatesPick(_startDay, _endDay);
        }

        private View _rootView;
        private CalendarWeekdaysView _weekdaysView;
        private CalendarWeekdaysStyle _weekdaysStyle;
        private CalendarMonthsView _monthsView;
        private CalendarMonthsStyle _monthsStyle;
        private ICalendarListener _calendarListener;
        private DateTime? _startDay;
        private DateTime? _endDay;
    }
}
