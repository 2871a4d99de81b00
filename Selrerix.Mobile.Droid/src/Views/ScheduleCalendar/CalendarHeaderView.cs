/*
 * Drives the calendar header: a month title, previous and next buttons limited by MinDate and
 * MaxDate, and a pair of grid and list toggle buttons. Every change to the month, limits, mode or
 * style calls UpdateHeader, which rewrites the title, enables or disables the arrows and tints the
 * icon of the active mode with the accent color. Button clicks go through MoveToPrevMonth,
 * MoveToNextMonth and ToggleViewStyle into the CurrentDate and GridView setters. Those setters
 * notify the ICalendarHeaderListener through OnMonthChange and OnAppereanceChange. Click handlers
 * are attached in Initialize and detached in Dispose.
 */
using System;
using System.Globalization;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Core.Graphics;
using AndroidX.Core.Widget;

namespace Selrerix.Mobile.Droid.Views.ScheduleCalendar
{
    public class CalendarHeaderView : FrameLayout
    {
        private View _rootView;

        private TextView _dateText;
        private ImageButton _prevMonthButton;
        private ImageButton _nextMonthButton;
        private ImageButton _gridToggleButton;
        private ImageButton _listToggleButton;

        private Color _accentColor;

        private DateTime _currentDate;
        private DateTime _minDate;
        private DateTime _maxDate;

        /// <summary>
        /// Grid mode is on by default, so the grid icon is the one tinted on the first
        /// UpdateHeader.
        /// </summary>
        private bool _gridView = true;

        private ICalendarHeaderListener _headerListener;


        public CalendarHeaderView(Context context) : base(context)
        {
            Initialize(context, null);
        }

        public CalendarHeaderView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context, attrs);
        }

        public CalendarHeaderView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(context, attrs);
        }


        public DateTime CurrentDate
        {
            get => _currentDate;
            set
            {
                // The value is passed through ScheduleCalendarView.CreateMonthDate before it is
                // stored. There is no equality check, so OnMonthChange fires on every assignment,
                // even when the month is the same.
                _currentDate = ScheduleCalendarView.CreateMonthDate(value);
                UpdateHeader();
                RiseDidMonthChanged(_currentDate);
            }
        }
        
        public DateTime MinDate
        {
            get => _minDate;
            set
            {
                _minDate = value;
                UpdateHeader();
            }
        }

        public DateTime MaxDate
        {
            get => _maxDate;
            set
            {
                _maxDate = value;
                UpdateHeader();
            }
        }

        public bool GridView
        {
            get => _gridView;
            set
            {
                // Unlike CurrentDate, this setter does nothing on an unchanged value, so
                // OnAppereanceChange fires only when the mode actually flips.
                if (_gridView == value) return;
                _gridView = value;
                UpdateHeader();
                RiseDidAppereanceChanged(_gridView);
            }
        }


        /// <summary>
        /// The click handlers attached in Initialize are detached only on explicit disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                _prevMonthButton.Click -= PrevMonthButtonClick;
                _nextMonthButton.Click -= NextMonthButtonClick;
                _gridToggleButton.Click -= GridToggleButtonClick;
                _listToggleButton.Click -= ListToggleButtonClick;
            }
        }


        private void Initialize(Context context, IAttributeSet attrs)
        {
            _rootView = Inflate(context, Resource.Layout.layout_schedule_calendar_header, this);

            _dateText = _rootView.FindViewById<TextView>(Resource.Id.date);

            _prevMonthButton = _rootView.FindViewById<ImageButton>(Resource.Id.prev);
            _prevMonthButton.Click += PrevMonthButtonClick;

            _nextMonthButton = _rootView.FindViewById<ImageButton>(Resource.Id.next);
            _nextMonthButton.Click += NextMonthButtonClick;

            _gridToggleButton = _rootView.FindViewById<ImageButton>(Resource.Id.grid);
            _gridToggleButton.Click += GridToggleButtonClick;

            _listToggleButton = _rootView.FindViewById<ImageButton>(Resource.Id.list);
            _listToggleButton.Click += ListToggleButtonClick;

            // The dates still hold their default values here, so both arrow buttons start disabled
            // until MinDate, MaxDate and CurrentDate are set.
            UpdateHeader();
        }


        public void UpdateStyle(CalendarHeaderStyle style)
        {
            _accentColor = style.AccentColor;
            if (style.DateStyleResId.HasValue) TextViewCompat.SetTextAppearance(_dateText, style.DateStyleResId.Value);

            // The header is refreshed so the stored accent color tints the active mode icon right
            // away.
            UpdateHeader();
        }

        public void SetCalendarHeaderListener(ICalendarHeaderListener listener)
        {
            _headerListener = listener;
        }

        public void RemoveCalendarHeaderListener()
        {
            _headerListener = null;
        }


        private void UpdateHeader()
        {
            _dateText.Text = CreateHeaderTitle(_currentDate);
            // The arrows are enabled by comparing the stored month with the raw limits. Each call
            // to a move method below does its own bounds check as well.
            _prevMonthButton.Enabled = _currentDate > _minDate;
            _nextMonthButton.Enabled = _currentDate < _maxDate;

            // Fresh drawables are loaded on every call. Only the icon for the active mode gets the
            // accent color filter, so switching modes moves the tint.
            var listIcon = ContextCompat.GetDrawable(Context, Resource.Drawable.ic_calendar_list);
            if (!_gridView) listIcon.SetColorFilter(BlendModeColorFilterCompat.CreateBlendModeColorFilterCompat((int)_accentColor, BlendModeCompat.SrcAtop));
            _listToggleButton.SetImageDrawable(listIcon);

            var gridIcon = ContextCompat.GetDrawable(Context, Resource.Drawable.ic_calendar_grid);
            if (_gridView) gridIcon.SetColorFilter(BlendModeColorFilterCompat.CreateBlendModeColorFilterCompat((int)_accentColor, BlendModeCompat.SrcAtop));
            _gridToggleButton.SetImageDrawable(gridIcon);
        }

        private string CreateHeaderTitle(DateTime dateTime)
        {
            var culture = new CultureInfo(CultureInfo.CurrentCulture.Name);
            // The month abbreviation and year come from the current culture's formatting. The next
            // step only changes letter case, capitalizing the first letter of each word.
            string str = dateTime.ToString("MMM yyyy");
            return culture.TextInfo.ToTitleCase(str);
        }


        public void MoveToPrevMonth()
        {
            // AddMonths(-1) on DateTime.MinValue would throw, so a header still at its default
            // date does not move.
            if (_currentDate == DateTime.MinValue) return;
            var date = _currentDate.AddMonths(-1);
            // A move back is refused if it would land before the month that CreateMonthDate
            // derives from MinDate.
            if (date < ScheduleCalendarView.CreateMonthDate(_minDate)) return;
            CurrentDate = date;
        }

        public void MoveToNextMonth()
        {
            if (_currentDate == DateTime.MaxValue) return;
            var date = _currentDate.AddMonths(1);
            // A move forward is compared with MaxDate as stored, without CreateMonthDate. The
            // header moves only while the next month is at or before that value.
            if (date > _maxDate) return;
            CurrentDate = date;
        }

        public void ToggleViewStyle(bool grid)
        {
            GridView = grid;
        }


        private void PrevMonthButtonClick(object sender, EventArgs e)
        {
            MoveToPrevMonth();
        }

        private void NextMonthButtonClick(object sender, EventArgs e)
        {
            MoveToNextMonth();
        }

        private void GridToggleButtonClick(object sender, EventArgs e)
        {
            ToggleViewStyle(true);
        }

        private void ListToggleButtonClick(object sender, EventArgs e)
        {
            ToggleViewStyle(false);
        }


        /// <summary>
        /// The listener is optional. With none set, month changes only update the header itself.
        /// </summary>
        private void RiseDidMonthChanged(DateTime dateTime)
        {
            _headerListener?.OnMonthChange(dateTime);
        }

        private void RiseDidAppereanceChanged(bool grid)
        {
            _headerListener?.OnAppereanceChange(grid);
        }
    }
}
