/*
 * Renders the row of weekday labels above the month grids. It fills each child TextView of the
 * inflated layout with the current culture's abbreviated day names and can restyle them. The names
 * are set once during construction, and the style is applied whenever UpdateStyle is called.
 */
using System.Globalization;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Selrerix.Mobile.Droid;
using AndroidX.Core.Widget;

namespace Selrerix.Mobile.Droid.Views.DatesCalendar
{
    public class CalendarWeekdaysView : FrameLayout
    {
        public CalendarWeekdaysView(Context context) : base(context)
        {
            Initialize(context, null);
        }

        public CalendarWeekdaysView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context, attrs);
        }

        public CalendarWeekdaysView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(context, attrs);
        }

        private void Initialize(Context context, IAttributeSet attrs)
        {
            _rootView = Inflate(context, Resource.Layout.layout_dates_calendar_weekdays, this);
            _dayNamesView = _rootView.FindViewById<LinearLayout>(Resource.Id.day_names);
            UpdateWeekdayNames();
        }

        public void UpdateStyle(CalendarWeekdaysStyle style)
        {
            _style = style;
            // Without a resource, the labels keep the appearance defined in the layout.
            if (style.WeekdayStyleResId != null)
            {
                for (int i = 0; i < _dayNamesView.ChildCount; i++)
                {
                    var weekTitle = _dayNamesView.GetChildAt(i) as TextView;
                    TextViewCompat.SetTextAppearance(weekTitle, style.WeekdayStyleResId.Value);
                }
            }
        }

        private void UpdateWeekdayNames()
        {
            // AbbreviatedDayNames starts at Sunday, which matches the Sunday-first column offset
            // that DaysView derives from DayOfWeek; each layout child is indexed directly into
            // this array.
            string[] shortestDayNames = CultureInfo.CurrentCulture.DateTimeFormat.AbbreviatedDayNames;
            for (int i = 0; i < _dayNamesView.ChildCount; i++)
            {
                var weekdayTitle = _dayNamesView.GetChildAt(i) as TextView;
                weekdayTitle.Text = shortestDayNames[i];
            }
        }

        private View _rootView;
        private LinearLayout _dayNamesView;
        private CalendarWeekdaysStyle _style = new CalendarWeekdaysStyle();
    }
}
