/*
 * Displays one day's calendar events as a vertical list, or an empty-state label when there are
 * none. The view inflates its layout into itself and wires a private adapter, a touch listener and
 * a scroll listener to the inner RecyclerView. Callers set DayEvents and then call ReloadList to
 * redraw, and change the look through UpdateStyle. Taps and scroll offsets reach the
 * ICalendarDayEventsListener passed to SetCalendarDayEventsListener. The adapter gives the current
 * style to each view holder it creates and the event to each holder it binds.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Widget;
using AndroidX.RecyclerView.Widget;
using Refractored.Controls;
using System.Collections.Generic;

namespace Selrerix.Mobile.Droid.Views.ScheduleCalendar;

public class CalendarDayEventsView : FrameLayout
{
    #region Private fields

    private View _rootView;

    private RecyclerView _eventsRecyclerView;
    private EventsAdapter _eventsAdapter;
    private EventsItemTouchListener _eventsTouchListener;
    private EventsScrollListener _eventsScrollListener;

    private TextView _eventsEmptyText;

    private List<CalendarEvent> _dayEvents;

    #endregion


    #region Constructors

    public CalendarDayEventsView(Context context)
        : base(context)
    {
        Initialize(context);
    }

    public CalendarDayEventsView(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
        Initialize(context);
    }

    public CalendarDayEventsView(Context context, IAttributeSet attrs, int defStyle)
        : base(context, attrs, defStyle)
    {
        Initialize(context);
    }

    #endregion

    #region Public Properties

    public List<CalendarEvent> DayEvents
    {
        get => _dayEvents;
        set
        {
            _dayEvents = value;

            // The adapter shares this list but is not notified, so rows change only after
            // ReloadList is called.
            _eventsAdapter.DayEvents = _dayEvents;

            // A null list and an empty list both hide the list and show the empty label; Invisible
            // keeps the layout space of each view.
            var isEmpty = _dayEvents == null || _dayEvents.Count == 0;
            _eventsRecyclerView.Visibility = isEmpty ? ViewStates.Invisible : ViewStates.Visible;
            _eventsEmptyText.Visibility = isEmpty ? ViewStates.Visible : ViewStates.Invisible;
        }
    }

    #endregion

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        // Detaches the scroll listener so that scrolling after disposal no longer reaches the day
        // listener.
        if (disposing)
            _eventsRecyclerView.RemoveOnScrollListener(_eventsScrollListener);
    }

    private void Initialize(Context context)
    {
        // Inflate attaches the layout to this view, so the returned root is this frame layout and
        // the lookups below search its children.
        _rootView = Inflate(context, Resource.Layout.layout_schedule_calendar_events_day, this);

        _eventsRecyclerView = _rootView.FindViewById<RecyclerView>(Resource.Id.events)!;
        _eventsRecyclerView.SetAdapter(_eventsAdapter = new EventsAdapter());
        _eventsRecyclerView.SetLayoutManager(new LinearLayoutManager(context));

        _eventsRecyclerView.AddOnScrollListener(_eventsScrollListener = new EventsScrollListener());
        _eventsRecyclerView.AddOnItemTouchListener(_eventsTouchListener = new EventsItemTouchListener(context));

        _eventsEmptyText = _rootView.FindViewById<TextView>(Resource.Id.empty)!;
    }

    /// <summary>
    /// Must run after Initialize. The event style reaches only view holders created after this
    /// call, because OnCreateViewHolder copies it at creation time.
    /// </summary>
    public void UpdateStyle(CalendarDayEventsStyle style)
    {
        _eventsEmptyText.Text = style.EmptyLableText;

        if (style.EmptyLableStyleResId.HasValue)
            TextViewCompat.SetTextAppearance(_eventsEmptyText, style.EmptyLableStyleResId.Value);

        _eventsAdapter.CalendarEventStyle = style.CalendarEvent;
    }

    /// <summary>
    /// One listener receives both taps and scroll offsets; RemoveCalendarDayEventsListener clears
    /// it from both.
    /// </summary>
    public void SetCalendarDayEventsListener(ICalendarDayEventsListener calendarDayEventsListener)
    {
        _eventsTouchListener.CalendarDayEventsListener = calendarDayEventsListener;
        _eventsScrollListener.CalendarDayEventsListener = calendarDayEventsListener;
    }

    public void RemoveCalendarDayEventsListener()
    {
        _eventsTouchListener.CalendarDayEventsListener = null;
        _eventsScrollListener.CalendarDayEventsListener = null;
    }

    public void ReloadList()
    {
        _eventsAdapter.NotifyDataSetChanged();
    }

    private class EventsAdapter : RecyclerView.Adapter
    {
        public List<CalendarEvent> DayEvents { get; set; }
        public ListDayEventStyle CalendarEventStyle { get; set; }

        /// <summary>
        /// A null list counts as zero rows.
        /// </summary>
        public override int ItemCount => DayEvents?.Count ?? 0;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_schedule_calendar_event_day, null);

            // The style is set in the initializer, before OnBindViewHolder assigns an event; the
            // event setter relies on this for the avatar placeholder.
            return new EventViewHolder(view)
            {
                CalendarEventStyle = CalendarEventStyle
            };
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var eventHolder = (EventViewHolder)holder;
            eventHolder.CalendarEvent = DayEvents[position];
        }
    }

    private class EventViewHolder : RecyclerView.ViewHolder
    {
        private View _indicator;
        private TextView _titleText;
        private TextView _subtitleText;
        private CircleImageView _avatar;
        private ImageView _block;
        private View _border;

        private ListDayEventStyle _calendarEventStyle;
        private CalendarEvent _calendarEvent;

        public EventViewHolder(View itemView) : base(itemView)
        {
            _titleText = itemView.FindViewById<TextView>(Resource.Id.name)!;
            _indicator = itemView.FindViewById<View>(Resource.Id.indicator)!;
            _subtitleText = itemView.FindViewById<TextView>(Resource.Id.date)!;
            _avatar = itemView.FindViewById<CircleImageView>(Resource.Id.avatar)!;
            _block = itemView.FindViewById<ImageView>(Resource.Id.block)!;
            _border = itemView.FindViewById<View>(Resource.Id.border)!;
        }

        /// <summary>
        /// Text appearances and the background change only when their resource ids are set, while
        /// the border colour is always applied.
        /// </summary>
        public ListDayEventStyle CalendarEventStyle
        {
            get => _calendarEventStyle;
            set
            {
                _calendarEventStyle = value;

                if (_calendarEventStyle.EventTitleStyleResId.HasValue)
                    TextViewCompat.SetTextAppearance(_titleText, _calendarEventStyle.EventTitleStyleResId.Value);
                if (_calendarEventStyle.EventDateStyleResId.HasValue)
                    TextViewCompat.SetTextAppearance(_subtitleText, _calendarEventStyle.EventDateStyleResId.Value);

                _border.SetBackgroundColor(_calendarEventStyle.BorderColor);

                if (_calendarEventStyle.BackgroundResId.HasValue)
                    ItemView.SetBackgroundResource(_calendarEventStyle.BackgroundResId.Value);
            }
        }

        public CalendarEvent CalendarEvent
        {
            get => _calendarEvent;
            set
            {
                // The indicator's background must be a GradientDrawable, because it is cast to one
                // and tinted with the event colour.
                _calendarEvent = value;

                ((GradientDrawable)_indicator.Background!).SetColor((int)_calendarEvent.Color);

                _titleText.Text = _calendarEvent.Title;
                _subtitleText.Text = _calendarEvent.Subtitle;

                // Block and external events hide the avatar, and only block events show the block
                // icon.
                _avatar.Visibility = _calendarEvent.IsBlock || _calendarEvent.IsExternal ? ViewStates.Invisible : ViewStates.Visible;
                _block.Visibility = _calendarEvent.IsBlock ? ViewStates.Visible : ViewStates.Invisible;

                // When there is a URL, loading the avatar is left to the event's own callback,
                // which receives the avatar view. Without a URL, the style's placeholder is shown
                // if the style has one.
                if (!string.IsNullOrEmpty(_calendarEvent.AvatarUrl))
                    _calendarEvent.UpdateAvatar?.Invoke(_avatar);
                else if (_calendarEventStyle.AvatarPlaceholderResId.HasValue)
                    _avatar.SetImageResource(_calendarEventStyle.AvatarPlaceholderResId.Value);
            }
        }
    }

    private class EventsItemTouchListener : RecyclerView.SimpleOnItemTouchListener
    {
        private readonly GestureDetector _gestureDetector;

        public EventsItemTouchListener(Context context)
        {
            _gestureDetector = new GestureDetector(context, new GestureListener());
        }

        public ICalendarDayEventsListener CalendarDayEventsListener { get; set; }

        public override bool OnInterceptTouchEvent(RecyclerView rv, MotionEvent e)
        {
            var childView = rv.FindChildViewUnder(e.GetX(), e.GetY());

            // The detector returns true only for a completed single tap, since OnSingleTapUp is
            // the only override that returns true. OnEventSelect therefore fires for taps over a
            // row, not for drags or scrolls.
            if (childView != null && _gestureDetector.OnTouchEvent(e))
            {
                var position = rv.GetChildAdapterPosition(childView);
                if (rv.FindViewHolderForAdapterPosition(position) is EventViewHolder eventHolder)
                {
                    var calendarEvent = eventHolder.CalendarEvent;
                    CalendarDayEventsListener?.OnEventSelect(calendarEvent);
                }
            }

            // Returning false never takes over the touch stream, so the list keeps scrolling and
            // rows keep their own touch handling.
            return false;
        }

        private class GestureListener : GestureDetector.SimpleOnGestureListener
        {
            public override bool OnSingleTapUp(MotionEvent? e) => true;
        }
    }

    private class EventsScrollListener : RecyclerView.OnScrollListener
    {
        public ICalendarDayEventsListener CalendarDayEventsListener { get; set; }

        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            // Forwards every scroll delta in pixels to the day listener, if one is set.
            CalendarDayEventsListener?.OnEventsScroll(dx, dy);
        }
    }
}
