/*
 * Shows one month as a fixed, non-scrolling grid of 7 columns by 6 rows of day cells, with
 * abbreviated weekday names above it. The outer view stores the shown month, today, the picked
 * date, blocked days, events and styles, and passes each one to the private DaysAdapter. For each
 * of the 42 positions the adapter works out which date is shown, including spill-over days from
 * the months before and after, and sets that cell's style, picked state and event dots. Setting
 * the month, styles, blocked days or events does not redraw any cell until ReloadGrid rebinds the
 * grid. A tap goes through DaysItemTouchListener, which sets PickedDate and then calls OnDatePick.
 * A left or right swipe goes through DaysOnSwipeTouchListener to OnGridSwipe, and both listeners
 * report to the same ICalendarGridListener.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Widget;
using AndroidX.RecyclerView.Widget;
using Selrerix.Mobile.Droid.Infrastructure;

namespace Selrerix.Mobile.Droid.Views.ScheduleCalendar
{
    public class CalendarGridView : FrameLayout
    {
        private View _rootView;

        private LinearLayout _dayNamesView;
        private RecyclerView _daysRecyclerView;

        private DaysAdapter _daysAdapter;
        private DaysItemTouchListener _daysTouchListener;
        private DaysOnSwipeTouchListener _daysSwipeListener;

        /// <summary>
        /// The month being shown. The adapter takes its weekday as the column of day 1, so this
        /// value is expected to be the first day of that month.
        /// </summary>
        private DateTime _currentDate;
        private DateTime _todayDate;
        private DateTime _pickedDate;

        private List<DateTime> _blockedDays;
        private List<CalendarEvent> _calendarEvents;


        /// <summary>
        /// Seven columns times six rows gives 42 cells, which fits any month. A 31-day month whose
        /// first day falls in the last column (position 6) ends at position 36.
        /// </summary>
        public const int DaysCount = 7;
        public const int WeeksCount = 6;


        public CalendarGridView(Context context) : base(context)
        {
            Initialize(context, null);
        }

        public CalendarGridView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context, attrs);
        }

        public CalendarGridView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(context, attrs);
        }


        public DateTime CurrentDate
        {
            get => _currentDate;
            set
            {
                // The new month is only stored here. Cells keep showing the old month until
                // ReloadGrid is called.
                if (_currentDate == value) return;
                _currentDate = value;
                _daysAdapter.CurrentDate = _currentDate;
                _daysSwipeListener.CurrentDate = _currentDate;
            }
        }

        public DateTime TodayDate
        {
            get => _todayDate;
            set
            {
                _todayDate = value;
                _daysAdapter.TodayDate = _todayDate;
            }
        }

        public DateTime PickedDate
        {
            get => _pickedDate;
            set
            {
                // The equality check uses the raw value, but the stored value is truncated to its
                // date part. A time part therefore never affects which cell is marked.
                if (_pickedDate == value) return;
                _pickedDate = value.Date;
                _daysAdapter.PickedDate = _pickedDate;
                // The visible holders are updated directly rather than rebound, so only the marked
                // cell changes. The value given to the adapter on the line above covers cells that
                // are bound later.
                for (int i = 0; i < _daysRecyclerView.ChildCount; i++)
                {
                    var childView = _daysRecyclerView.FindViewHolderForAdapterPosition(i) as DayViewHolder;
                    if (childView != null) childView.Picked = childView.Date.Date == _pickedDate.Date;
                }
            }
        }

        public List<DateTime> BlockedDays
        {
            get => _blockedDays;
            set
            {
                _blockedDays = value;
                _daysAdapter.BlockedDays = _blockedDays;
            }
        }

        public List<CalendarEvent> CalendarEvents
        {
            get => _calendarEvents;
            set
            {
                _calendarEvents = value;
                _daysAdapter.CalendarEvents = _calendarEvents;
            }
        }


        /// <summary>
        /// The listeners and adapter created here are referenced by the property setters, so every
        /// constructor must run this before any property is set.
        /// </summary>
        private void Initialize(Context context, IAttributeSet attrs)
        {
            _rootView = Inflate(context, Resource.Layout.layout_schedule_calendar_grid, this);

            _dayNamesView = _rootView.FindViewById<LinearLayout>(Resource.Id.day_names);
            _daysRecyclerView = _rootView.FindViewById<RecyclerView>(Resource.Id.days);
            // DaysLayoutManager forces a fixed row height and turns off scrolling, so all 42 cells
            // are laid out at once.
            _daysRecyclerView.SetLayoutManager(new DaysLayoutManager(context, DaysCount, LinearLayoutManager.Vertical, false));
            _daysRecyclerView.SetAdapter(_daysAdapter = new DaysAdapter(this));
            // The plain touch listener gets raw events for swipe detection. The item touch
            // listener on the next line runs separately to detect taps on cells.
            _daysRecyclerView.SetOnTouchListener(_daysSwipeListener = new DaysOnSwipeTouchListener(context));
            _daysRecyclerView.AddOnItemTouchListener(_daysTouchListener = new DaysItemTouchListener(context, this));
            _daysRecyclerView.HasFixedSize = true;

            // At this point the fields still hold their default values. Callers are expected to
            // set CurrentDate and call ReloadGrid before the grid shows a real month.
            _daysAdapter.CurrentDate = _currentDate;
            _daysAdapter.PickedDate = _pickedDate;

            UpdateWeekdayNames();
        }


        /// <summary>
        /// The weekday labels are restyled at once. Day styles are only stored in the adapter and
        /// appear after the next ReloadGrid, because a cell applies its style only when it is
        /// bound.
        /// </summary>
        public void UpdateStyle(CalendarGridStyle style)
        {
            if (style.WeekdayStyleResId.HasValue)
            {
                for (int i = 0; i < _dayNamesView.ChildCount; i++)
                {
                    var textView = _dayNamesView.GetChildAt(i) as TextView;
                    TextViewCompat.SetTextAppearance(textView, style.WeekdayStyleResId.Value);
                }
            }

            _daysAdapter.DayStyle = style.Day;
            _daysAdapter.TodayStyle = style.Today;
            _daysAdapter.AnotherMonthDayStyle = style.AnotherMonthDay;
            _daysAdapter.BlockedDayStyle = style.BlockedDay;
            _daysAdapter.BlockedTodayStyle = style.BlockedToday;
            _daysAdapter.BlockedAnotherMonthDayStyle = style.BlockedAnotherMonthDay;
        }

        /// <summary>
        /// Both the tap listener and the swipe listener report to the same listener object, so
        /// setting or removing it always updates both.
        /// </summary>
        public void SetCalendarGridListener(ICalendarGridListener listener)
        {
            _daysTouchListener.CalendarGridListener = listener;
            _daysSwipeListener.CalendarGridListener = listener;
        }

        public void RemoveCalendarGridListener()
        {
            _daysTouchListener.CalendarGridListener = null;
            _daysSwipeListener.CalendarGridListener = null;
        }

        public void ReloadGrid()
        {
            _daysAdapter.NotifyDataSetChanged();
        }

        private void UpdateWeekdayNames()
        {
            // AbbreviatedDayNames starts with Sunday. This matches the grid, whose columns follow
            // DayOfWeek numbering where Sunday is 0. The day_names layout must have at most seven
            // TextView children.
            string[] names = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.AbbreviatedDayNames;
            for (int i = 0; i < _dayNamesView.ChildCount; i++)
            {
                var textView = _dayNamesView.GetChildAt(i) as TextView;
                textView.Text = names[i];
            }
        }


        /// <summary>
        /// Maps each of the 42 grid positions to a date from the properties set on it. It keeps no
        /// per-cell state, so every bind recomputes that cell from scratch.
        /// </summary>
        private class DaysAdapter : RecyclerView.Adapter
        {
            private readonly CalendarGridView _calendarGridView;

            public DaysAdapter(CalendarGridView calendarGridView)
            {
                _calendarGridView = calendarGridView;
            }

            public DateTime CurrentDate { get; set; }
            public DateTime TodayDate { get; set; }
            public DateTime PickedDate { get; set; }

            public List<DateTime> BlockedDays { get; set; }
            public List<CalendarEvent> CalendarEvents { get; set; }

            public GridDateStyle DayStyle { get; set; }
            public GridDateStyle TodayStyle { get; set; }
            public GridDateStyle AnotherMonthDayStyle { get; set; }

            public GridDateStyle BlockedDayStyle { get; set; }
            public GridDateStyle BlockedTodayStyle { get; set; }
            public GridDateStyle BlockedAnotherMonthDayStyle { get; set; }


            public override int ItemCount => DaysCount * WeeksCount;


            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                // The item is inflated without a parent, so layout params on the XML root are not
                // applied. DaysLayoutManager supplies the cell height instead.
                View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_schedule_calendar_day_grid, null);
                return new DayViewHolder(itemView);
            }

            /// <summary>
            /// Style must be assigned before Date and Picked, because both of those setters read
            /// the holder's current style.
            /// </summary>
            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                DayViewHolder itemHolder = (DayViewHolder)holder;

                // Day 1 is placed in the column of CurrentDate's weekday. For a month starting on
                // a Wednesday (3), positions 0 to 2 belong to the previous month.
                int firstDayPosition = (int)CurrentDate.DayOfWeek;
                int monthDaysCount = DateTime.DaysInMonth(CurrentDate.Year, CurrentDate.Month);

                bool isBeforeMonth = position < firstDayPosition;
                // Example: with day 1 at position 3 in a 30-day month, the last day is at position
                // 32. Positions 33 and up count as after the month.
                bool isAfterMonth = position - firstDayPosition > monthDaysCount - 1;

                int positionDay = position - firstDayPosition + 1;
                int year = CurrentDate.Month;
                int month = CurrentDate.Year;

                if (positionDay < 1)
                {
                    // The value named year wraps from 1 back to 12, and the value named month is
                    // decremented, when stepping back from January.
                    year--;
                    if (year < 1)
                    {
                        year = 12;
                        month--;
                    }
                    // Example: the month starts on a Wednesday and the previous month has 31 days.
                    // Position 0 gives positionDay -2; taking the day before the 1st gives the
                    // 31st, then adding -2 gives the 29th. Positions 1 and 2 give the 30th and
                    // 31st.
                    var date = new DateTime(CurrentDate.Year, CurrentDate.Month, 1);
                    date = date.AddDays(-1);
                    date = date.AddDays(positionDay);
                    positionDay = date.Day;
                }
                else if (positionDay > monthDaysCount)
                {
                    // Here the wrap goes forward, from 12 to 1, and the value named month is
                    // incremented.
                    year++;
                    if (year > 12)
                    {
                        year = 1;
                        month++;
                    }
                    // Example: a 31-day month starting on a Wednesday. Position 34 gives
                    // positionDay 32; the 31st plus 1 day is the 1st of the next month.
                    var date = new DateTime(CurrentDate.Year, CurrentDate.Month, monthDaysCount);
                    date = date.AddDays(0);
                    date = date.AddDays(positionDay - monthDaysCount);
                    positionDay = date.Day;
                }

                // The value named month is passed as the year and year as the month. The resulting
                // date always has no time part.
                var currentDate = new DateTime(month, year, positionDay);

                // Blocked days are matched by their date part only. A null list means no day is
                // blocked.
                bool isBlocked = BlockedDays?.Any(x => x.Date == currentDate) ?? false;
                var events = ScheduleCalendarView.GetDaysEvents(CalendarEvents, currentDate);

                var style = isBlocked ? BlockedDayStyle : DayStyle;
                // Today's style takes priority over the other-month style. Each of the three cases
                // has a blocked variant. The equality test matches only when TodayDate has no time
                // part.
                if (currentDate == TodayDate) style = isBlocked ? BlockedTodayStyle : TodayStyle;
                else if (isBeforeMonth || isAfterMonth) style = isBlocked ? BlockedAnotherMonthDayStyle : AnotherMonthDayStyle;

                itemHolder.Style = style;
                itemHolder.Date = currentDate;
                itemHolder.Picked = currentDate == PickedDate.Date;
                itemHolder.DateEvents = events?.Select(x => x.Color).ToList();
            }
        }

        /// <summary>
        /// Holds the views of one day cell. Each setter applies its value to the views at once,
        /// which is why OnBindViewHolder's order of assignment matters.
        /// </summary>
        private class DayViewHolder : RecyclerView.ViewHolder
        {
            private View _itemView;
            private TextView _numberText;
            private LinearLayout _eventsView;
            private View _event1View;
            private View _event2View;
            private View _event3View;
            private TextView _moreEventsText;
            private GridDateStyle _style;
            private DateTime _date;
            private bool _picked;

            private List<Color> _dateEvents;


            public DayViewHolder(View itemView) : base(itemView)
            {
                _itemView = itemView;
                _numberText = itemView.FindViewById<TextView>(Resource.Id.number);
                _eventsView = itemView.FindViewById<LinearLayout>(Resource.Id.events);
                _event1View = itemView.FindViewById<View>(Resource.Id.event1);
                _event2View = itemView.FindViewById<View>(Resource.Id.event2);
                _event3View = itemView.FindViewById<View>(Resource.Id.event3);
                _moreEventsText = itemView.FindViewById<TextView>(Resource.Id.events_number);
            }

            /// <summary>
            /// A style without a resource id leaves the text appearance from an earlier binding of
            /// this recycled holder in place.
            /// </summary>
            public GridDateStyle Style
            {
                get => _style;
                set
                {
                    _style = value;
                    if (_style.DateStyleResId.HasValue) TextViewCompat.SetTextAppearance(_numberText, value.DateStyleResId.Value);
                    if (_style.MoreEventsStyleResId.HasValue) TextViewCompat.SetTextAppearance(_moreEventsText, value.MoreEventsStyleResId.Value);
                }
            }

            public DateTime Date
            {
                get => _date;
                set
                {
                    _date = value;

                    string str = _date.Day.ToString();
                    // With no spans the plain day number is shown. Otherwise each span is applied
                    // to the whole number: for day 7 that is range 0..1, and for day 17 it is
                    // 0..2.
                    if (_style.DateStyleSpans == null || _style.DateStyleSpans.Length == 0)
                    {
                        _numberText.Text = str;
                    }
                    else
                    {
                        var ss = new SpannableString(str);
                        foreach (var span in _style.DateStyleSpans) ss.SetSpan(span, 0, str.Length, SpanTypes.InclusiveInclusive);
                        _numberText.TextFormatted = ss;
                    }
                }
            }

            public bool Picked
            {
                get => _picked;
                set
                {
                    _picked = value;

                    // The background is only set when the style has the matching resource.
                    // Otherwise the background from the holder's previous binding stays.
                    if (!_picked && _style.BackgroundResId.HasValue) _itemView.SetBackgroundResource(_style.BackgroundResId.Value);
                    else if (_picked && _style.PickedBackgroundResId.HasValue) _itemView.SetBackgroundResource(_style.PickedBackgroundResId.Value);
                }
            }

            /// <summary>
            /// Shows at most three colored dots, plus a "+N" label for the rest. Example: five
            /// colors give three dots and "+2". A null or empty list hides both the dots and the
            /// label.
            /// </summary>
            public List<Color> DateEvents
            {
                get => _dateEvents;
                set
                {
                    _dateEvents = value;

                    bool noEvents = _dateEvents == null || _dateEvents.Count == 0;
                    if (noEvents)
                    {
                        _eventsView.Visibility = ViewStates.Gone;
                        _moreEventsText.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        _event1View.Visibility = _dateEvents.Count >= 1 ? ViewStates.Visible : ViewStates.Gone;
                        _event2View.Visibility = _dateEvents.Count >= 2 ? ViewStates.Visible : ViewStates.Gone;
                        _event3View.Visibility = _dateEvents.Count >= 3 ? ViewStates.Visible : ViewStates.Gone;

                        // Dot colors follow list order, so the first three events in the list
                        // decide which colors are shown.
                        if (_event1View.Visibility == ViewStates.Visible) SetEventCircleColor(_event1View, _dateEvents[0]);
                        if (_event2View.Visibility == ViewStates.Visible) SetEventCircleColor(_event2View, _dateEvents[1]);
                        if (_event3View.Visibility == ViewStates.Visible) SetEventCircleColor(_event3View, _dateEvents[2]);

                        _eventsView.Visibility = ViewStates.Visible;
                        _moreEventsText.Visibility = _dateEvents.Count > 3 ? ViewStates.Visible : ViewStates.Gone;

                        if (_moreEventsText.Visibility == ViewStates.Visible) _moreEventsText.Text = $"+{_dateEvents.Count - 3}";
                    }
                }
            }


            internal static void SetEventCircleColor(View view, Color color)
            {
                // The cast requires each event view's background to be a GradientDrawable. Any
                // other drawable type throws InvalidCastException.
                GradientDrawable drawable = (GradientDrawable)view.Background;
                drawable.SetColor((int)color);
            }
        }


        private class DaysLayoutManager : GridLayoutManager
        {
            public DaysLayoutManager(Context context, int spanCount, int orientation, bool reverseLayout) : base(context, spanCount, orientation, reverseLayout)
            {
            }

            /// <summary>
            /// Every child gets a height of 54 passed through ViewHelper.DpToPx, and all params are
            /// accepted. Six rows therefore take a fixed total height.
            /// </summary>
            public override bool CheckLayoutParams(RecyclerView.LayoutParams lp)
            {
                lp.Height = ViewHelper.DpToPx(54);
                return true;
            }

            public override bool CanScrollVertically() => false;

            public override bool CanScrollHorizontally() => false;
        }

        /// <summary>
        /// Turns left and right swipes on the grid into OnGridSwipe: true for left, false for
        /// right. It does nothing while no listener is set.
        /// </summary>
        private class DaysOnSwipeTouchListener : OnSwipeTouchListener
        {
            private ICalendarGridListener _calendarGridListener;


            public DaysOnSwipeTouchListener(Context context) : base(context)
            {
            }


            public DateTime CurrentDate { get; set; }

            public ICalendarGridListener CalendarGridListener
            {
                get => _calendarGridListener;
                set => _calendarGridListener = value;
            }


            public override void OnSwipeLeft()
            {
                _calendarGridListener?.OnGridSwipe(true);
            }

            public override void OnSwipeRight()
            {
                _calendarGridListener?.OnGridSwipe(false);
            }
        }

        private class DaysItemTouchListener : RecyclerView.SimpleOnItemTouchListener
        {
            private ICalendarGridListener _calendarGridListener;
            private readonly GestureDetector _gestureDetector;
            private readonly CalendarGridView _calendarGridView;


            public DaysItemTouchListener(Context context, CalendarGridView calendarGridView)
            {
                _gestureDetector = new GestureDetector(context, new GestureListener());
                _calendarGridView = calendarGridView;
            }


            public ICalendarGridListener CalendarGridListener
            {
                get => _calendarGridListener;
                set => _calendarGridListener = value;
            }


            /// <summary>
            /// Detects taps on cells without consuming them. Returning false leaves the
            /// RecyclerView and the swipe listener free to handle the same events.
            /// </summary>
            public override bool OnInterceptTouchEvent(RecyclerView rv, MotionEvent e)
            {
                var view = rv.FindChildViewUnder(e.GetX(), e.GetY());
                // The gesture detector returns true only for the event that completes a single
                // tap, because its listener only handles OnSingleTapUp. Touches that do not end in
                // a tap never pick a date.
                if (view != null && _gestureDetector.OnTouchEvent(e))
                {
                    var adapterPosition = rv.GetChildAdapterPosition(view);
                    var holder = rv.FindViewHolderForAdapterPosition(adapterPosition) as DayViewHolder;

                    if (holder != null)
                    {
                        var date = holder.Date.Date;
                        // The grid's picked state is updated before the listener is told, so the
                        // listener sees the grid already marked on the new date.
                        _calendarGridView.PickedDate = date;
                        _calendarGridListener?.OnDatePick(date);
                    }
                }

                return false;
            }


            private class GestureListener : GestureDetector.SimpleOnGestureListener
            {
                /// <summary>
                /// Returning true here makes GestureDetector.OnTouchEvent report the tap back to
                /// OnInterceptTouchEvent.
                /// </summary>
                public override bool OnSingleTapUp(MotionEvent e) => true;
            }
        }
    }
}
