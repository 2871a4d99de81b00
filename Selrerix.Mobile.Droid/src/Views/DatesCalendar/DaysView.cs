/*
 * Draws one month as a seven-column grid of square DayView cells, with the first cell shifted to
 * its weekday column. Setting Month rebuilds the cells. The bound, selection, style and listener
 * setters then refresh the cells already present, so a freshly built month gets its selection
 * state only once StartDay or EndDay is set. Days outside MinDay and MaxDay get the blocked style
 * and are handed to their cells as not clickable.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Selrerix.Mobile.Droid;
using AndroidX.Core.Widget;

namespace Selrerix.Mobile.Droid.Views.DatesCalendar
{
    public class DaysView : FrameLayout
    {
        public DaysView(Context context) : base(context)
        {
        }

        public DaysView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public DaysView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        public DateTime Month
        {
            get => _month;
            set
            {
                _month = value.Date;
                UpdateDayViews();
            }
        }

        public DateTime? MinDay
        {
            get => _minDay;
            set
            {
                _minDay = value?.Date;
                // Blocking depends on the bounds, so both the style and the click state are
                // recomputed.
                UpdateDayViewsStyle();
                UpdateDayViewsListener();
            }
        }

        public DateTime? MaxDay
        {
            get => _maxDay;
            set
            {
                _maxDay = value?.Date;
                UpdateDayViewsStyle();
                UpdateDayViewsListener();
            }
        }

        public DateTime? StartDay
        {
            get => _startDay;
            set
            {
                _startDay = value?.Date;
                UpdateDaysSelections();
            }
        }

        public DateTime? EndDay
        {
            get => _endDay;
            set
            {
                _endDay = value?.Date;
                UpdateDaysSelections();
            }
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // Counts the leading empty cells plus the days, rounded up to whole rows of square
            // cells. Example: 31 days starting on a Wednesday (offset 3) at width 700 gives 34
            // cells, 5 rows, dayWidth 100 and height 500.
            var daysCount = DateTime.DaysInMonth(_month.Year, _month.Month) + (int)_month.DayOfWeek;
            var width = MeasureSpec.GetSize(widthMeasureSpec);
            var dayWidth = width / WeekDaysCount;
            var rowsCount = (int) Math.Ceiling(daysCount / (float)WeekDaysCount);
            var height = rowsCount * dayWidth;
            SetMeasuredDimension(width, height);
        }
        
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            var width = r - l;
            var dayWidth = width / WeekDaysCount;
            // Cells are placed in child order, which is day order, and a cell that would overrun
            // the width wraps to the next row. With width 700 and a Wednesday start, x begins at
            // 300 and the fifth cell wraps at x = 700.
            var x = (int) _month.DayOfWeek * dayWidth;
            var y = 0;
            for (int i = 0; i < ChildCount; i++)
            {
                var view = GetChildAt(i);
                var viewWidth = dayWidth;
                var viewHeight = dayWidth;
                if (x + viewWidth > width)
                {
                    x = 0;
                    y += viewHeight;
                }
                view.Layout(x, y, x + viewWidth, y + viewHeight);
                x += viewWidth;
            }
        }

        public void UpdateStyle(DaysStyle style)
        {
            _style = style;
            UpdateDayViewsStyle();
        }

        public void SetDaysListener(IDaysListener listener)
        {
            _daysListener = listener;
            UpdateDayViewsListener();
        }

        private void UpdateDayViews()
        {
            // All cells are discarded and recreated for the new month, so no cell has a selection
            // state until the next selection update.
            RemoveAllViews();
            for (int d = 1; d <= DateTime.DaysInMonth(_month.Year, _month.Month); d++)
            {
                var dayView = new DayView(Context);
                dayView.Day = new DateTime(_month.Year, _month.Month, d);
                dayView.UpdateStyle(GetDayStyle(dayView.Day), _style.AccentColor, _style.SelectBackgroundColor);
                dayView.UpdateClickListener(!IsDayBlocked(dayView.Day), _daysListener);
                AddView(dayView);
            }
        }

        private void UpdateDayViewsStyle()
        {
            for (int i = 0; i < ChildCount; i++)
            {
                var dayView = this.GetChildAt(i) as DayView;
                dayView.UpdateStyle(GetDayStyle(dayView.Day), _style.AccentColor, _style.SelectBackgroundColor);
            }
        }

        private void UpdateDayViewsListener()
        {
            for (int i = 0; i < ChildCount; i++)
            {
                var dayView = this.GetChildAt(i) as DayView;
                dayView.UpdateClickListener(!IsDayBlocked(dayView.Day), _daysListener);
            }
        }

        private void UpdateDaysSelections()
        {
            for (int i = 0; i < ChildCount; i++)
            {
                var dayView = this.GetChildAt(i) as DayView;
                dayView.UpdateStyle(GetDayStyle(dayView.Day), _style.AccentColor, _style.SelectBackgroundColor);
                dayView.UpdateSelectionState(GetDaySelectionState(dayView.Day));
            }
        }

        private DayStyle GetDayStyle(DateTime day)
        {
            // Blocked takes precedence over selected, so a selected day outside the bounds still
            // gets the blocked style.
            if (IsDayBlocked(day)) return _style.BlockedDay;
            if (IsDaySelected(day)) return _style.SelectedDay;
            return _style.Day;
        }

        private DaySelectionState GetDaySelectionState(DateTime day)
        {
            // Comparisons with a null end are false, so MiddlePoint needs both ends set; a lone
            // start or end is shown as SinglePoint.
            var isRangeSelected = _startDay != null && _endDay != null;
            if (day == _startDay) return isRangeSelected ? DaySelectionState.StartPoint : DaySelectionState.SinglePoint;
            if (day == _endDay) return isRangeSelected ? DaySelectionState.EndPoint : DaySelectionState.SinglePoint;
            if (day > _startDay && day < _endDay) return DaySelectionState.MiddlePoint;
            return DaySelectionState.None;
        }

        private bool IsDayBlocked(DateTime day)
        {
            // A null bound compares false, which leaves that side open.
            if (day < _minDay || day > _maxDay) return true;
            return false;
        }

        private bool IsDaySelected(DateTime day)
        {
            if (_startDay == day || _endDay == day) return true;
            return false;
        }

        private IDaysListener _daysListener;
        private const int WeekDaysCount = 7;
        private DateTime _month;
        private DateTime? _minDay;
        private DateTime? _maxDay;
        private DateTime? _startDay;
        private DateTime? _endDay;
        private DaysStyle _style = new DaysStyle();
    }
}
