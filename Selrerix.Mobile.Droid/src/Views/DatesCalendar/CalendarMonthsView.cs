/*
 * Shows a vertically scrolling list with one row per calendar month from MinMonth to MaxMonth,
 * each row a title above a DaysView grid. Bounds, the selected range, the style and the day
 * listener are kept as fields on this outer view. The adapter reads those fields whenever a row is
 * bound, while the update methods push changes straight into the rows currently attached. Changing
 * MinMonth, MaxMonth, MinDay or MaxDay rebinds all rows, whereas StartDay and EndDay only touch
 * attached rows.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Selrerix.Mobile.Droid;
using AndroidX.Core.Widget;
using Google.Android.Material.Shape;

namespace Selrerix.Mobile.Droid.Views.DatesCalendar
{
    public class CalendarMonthsView : FrameLayout
    {
        public CalendarMonthsView(Context context) : base(context)
        {
            Initialize(context, null);
        }

        public CalendarMonthsView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context, attrs);
        }

        public CalendarMonthsView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(context, attrs);
        }

        public DateTime? MinMonth
        {
            get => _minMonth;
            set
            {
                // Normalised to the first day of the month, so ItemCount counts whole months and
                // each row's Month, built by AddMonths, is a first day; DaysView relies on that
                // for the weekday offset of its grid.
                _minMonth = value != null ? new DateTime(value.Value.Year, value.Value.Month, 1) : null;
                ReloadMonths();
            }
        }

        public DateTime? MaxMonth
        {
            get => _maxMonth;
            set
            {
                _maxMonth = value != null ? new DateTime(value.Value.Year, value.Value.Month, 1) : null;
                ReloadMonths();
            }
        }

        public DateTime? MinDay
        {
            get => _minDay;
            set
            {
                // Only the date part is kept, so it compares exactly with grid days, which are at
                // midnight.
                _minDay = value?.Date;
                ReloadMonths();
            }
        }

        public DateTime? MaxDay
        {
            get => _maxDay;
            set
            {
                _maxDay = value?.Date;
                ReloadMonths();
            }
        }

        public DateTime? StartDay
        {
            get => _startDay;
            set
            {
                // Setting the same value again skips refreshing the rows.
                if (_startDay == value) return;
                _startDay = value?.Date;
                // Only attached rows are updated here; rows bound later get StartDay through
                // OnBindViewHolder.
                UpdateDaysSelections();
            }
        }

        public DateTime? EndDay
        {
            get => _endDay;
            set
            {
                if (_endDay == value) return;
                _endDay = value?.Date;
                UpdateDaysSelections();
            }
        }

        public void UpdateStyle(CalendarMonthsStyle style)
        {
            _style = style;
            // Walks only the attached children of the RecyclerView; rows bound later read _style
            // in OnBindViewHolder, which is why it is stored before the loop.
            for (int i = 0; i < _monthsRecyclerView.ChildCount; i++)
            {
                if (_monthsRecyclerView.GetChildViewHolder(_monthsRecyclerView.GetChildAt(i)) is MonthViewHolder monthViewHolder)
                    monthViewHolder.UpdateStyle(_style);
            }
        }

        public void SetDaysListener(IDaysListener listener)
        {
            // Stored first so rows bound later also receive the listener in OnBindViewHolder.
            _daysListener = listener;
            for (int i = 0; i < _monthsRecyclerView.ChildCount; i++)
            {
                if (_monthsRecyclerView.GetChildViewHolder(_monthsRecyclerView.GetChildAt(i)) is MonthViewHolder monthViewHolder)
                    monthViewHolder.SetDaysListener(_daysListener);
            }
        }

        private void UpdateDaysSelections()
        {
            for (int i = 0; i < _monthsRecyclerView.ChildCount; i++)
            {
                if (_monthsRecyclerView.GetChildViewHolder(_monthsRecyclerView.GetChildAt(i)) is MonthViewHolder monthViewHolder)
                {
                    monthViewHolder.StartDay = _startDay;
                    monthViewHolder.EndDay = _endDay;
                }
            }
        }

        public void ReloadMonths()
        {
            // A full rebind is needed because both the row count and the month each position maps
            // to depend on the month bounds, and the day bounds reach rows only during binding.
            _adapter.NotifyDataSetChanged();
        }

        private void Initialize(Context context, IAttributeSet attr)
        {
            _rootView = Inflate(context, Resource.Layout.layout_dates_calendar_months, this);
            _monthsRecyclerView = _rootView.FindViewById<RecyclerView>(Resource.Id.list);
            // Vertical and not reversed, so position 0, which is MinMonth, sits at the top.
            _layoutManager = new LinearLayoutManager(context, LinearLayoutManager.Vertical, false);
            _adapter = new MonthsAdapter(this);

            _monthsRecyclerView.SetLayoutManager(_layoutManager);
            _monthsRecyclerView.SetAdapter(_adapter);
        }

        private View _rootView;
        private RecyclerView _monthsRecyclerView;
        private LinearLayoutManager _layoutManager;
        private MonthsAdapter _adapter;
        private CalendarMonthsStyle _style = new CalendarMonthsStyle();
        private IDaysListener _daysListener;

        private DateTime? _minMonth;
        private DateTime? _maxMonth;
        private DateTime? _minDay;
        private DateTime? _maxDay;
        private DateTime? _startDay;
        private DateTime? _endDay;

        private class MonthsAdapter : RecyclerView.Adapter
        {
            public MonthsAdapter(CalendarMonthsView monthsView)
            {
                _monthsView = monthsView;
            }

            public override int ItemCount
            {
                get
                {
                    // If either bound is missing, the list is empty.
                    if (_monthsView.MinMonth == null || _monthsView.MaxMonth == null) return 0;
                    // Inclusive span: from month 11 of one year to month 2 of the next gives 2 -
                    // 11 + 12 * 1 + 1 = 4 rows.
                    int monthsCount = _monthsView.MaxMonth.Value.Month - _monthsView.MinMonth.Value.Month + 12 *
                        (_monthsView.MaxMonth.Value.Year - _monthsView.MinMonth.Value.Year) + 1;
                    return monthsCount;
                }
            }

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                // Inflated with attachToRoot false because RecyclerView attaches the item view
                // itself.
                var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_dates_calendar_month, parent, false);
                return new MonthViewHolder(itemView);
            }

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                var viewHolder = (MonthViewHolder) holder;
                // Month is set first because it recreates the day cells; the setters after it act
                // on those new cells, and only the StartDay and EndDay setters give them a
                // selection state.
                viewHolder.Month = _monthsView.MinMonth.Value.AddMonths(position);
                viewHolder.MinDay = _monthsView.MinDay;
                viewHolder.MaxDay = _monthsView.MaxDay;
                viewHolder.StartDay = _monthsView.StartDay;
                viewHolder.EndDay = _monthsView.EndDay;
                viewHolder.UpdateStyle(_monthsView._style);
                viewHolder.SetDaysListener(_monthsView._daysListener);
            }

            private readonly CalendarMonthsView _monthsView;
        }

        private class MonthViewHolder : RecyclerView.ViewHolder
        {
            public MonthViewHolder(View itemView) : base(itemView)
            {
                _title = itemView.FindViewById<TextView>(Resource.Id.title);
                _days = itemView.FindViewById<DaysView>(Resource.Id.days);
            }

            public DateTime Month
            {
                get => _month;
                set
                {
                    _month = value.Date;
                    // Formatted with the current culture as the full month name followed by the
                    // four-digit year.
                    _title.Text = _month.ToString("MMMM yyyy");
                    _days.Month = _month;
                }
            }

            public DateTime? MinDay
            {
                set => _days.MinDay = value;
            }

            public DateTime? MaxDay
            {
                set => _days.MaxDay = value;
            }

            public DateTime? StartDay
            {
                set => _days.StartDay = value;
            }

            public DateTime? EndDay
            {
                set => _days.EndDay = value;
            }

            public void UpdateStyle(CalendarMonthsStyle style)
            {
                _style = style;
                // A null resource leaves the title's current appearance as it is, so a recycled
                // row keeps whatever it had.
                if (_style.MonthTitleResId != null)
                    TextViewCompat.SetTextAppearance(_title, _style.MonthTitleResId.Value);
                _days.UpdateStyle(style.DaysStyle);
            }

            public void SetDaysListener(IDaysListener listener)
            {
                _days.SetDaysListener(listener);
            }
            
            private readonly TextView _title;
            private readonly DaysView _days;
            private CalendarMonthsStyle _style;

            private DateTime _month;
        }
    }
}
