/*
 * Draws one calendar day cell as a text view. Days inside a selected range get a highlight bar,
 * range ends or a single selection get a filled circle, and the day number is centred on top.
 * Selection state, colours and the click listener are set from outside through the Update methods,
 * each of which redraws. A click reports the stored date to the days listener.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using AndroidX.Core.Widget;
using static Android.Graphics.Paint;

namespace Selrerix.Mobile.Droid.Views.DatesCalendar
{
    public class DayView : global::Android.Widget.TextView, View.IOnClickListener
    {
        private Color _accentColor;
        private Color _selectBackgroundColor;
        private IDaysListener _daysListener;
        private DaySelectionState _selectionState;
        private DateTime _day;
        private DayStyle _style = new DayStyle();

        public DayView(Context context) : base(context) { }
        public DayView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public DayView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

        public DateTime Day
        {
            get { return _day; }
            set
            {
                // The time of day is dropped; only the day-of-month is drawn, and OnClick reports
                // this date.
                _day = value.Date;

                Invalidate();
            }
        }

        /// <summary>
        /// Everything is painted by hand and base.OnDraw is not called, so the text view never
        /// renders its own text. The order is bar, then circle, then number.
        /// </summary>
        protected override void OnDraw(Canvas canvas)
        {
            //Highlight period
            if (_selectionState == DaySelectionState.StartPoint ||
                _selectionState == DaySelectionState.EndPoint ||
                _selectionState == DaySelectionState.MiddlePoint)
            {
                var paintHighlight = new Paint
                {
                    Color = _selectBackgroundColor
                };

                // The bar covers the middle 75% of the height. For a 100-pixel cell the offset is
                // 12.5, so the bar spans y 12.5 to 87.5.
                var verticalRatio = 0.75f;
                var verticalOffset = (canvas.Height - canvas.Height * verticalRatio) / 2;
                int startX = 0;
                var startY = verticalOffset;
                int endX = 0;
                var endY = canvas.Height - verticalOffset;

                // A start point fills the right half and an end point the left half, so the bar
                // meets the neighbouring cells; a middle point spans the full width.
                if (_selectionState == DaySelectionState.StartPoint)
                {
                    startX = canvas.Width / 2;
                    endX = canvas.Width;
                }
                else if (_selectionState == DaySelectionState.EndPoint)
                {
                    startX = 0;
                    endX = canvas.Width / 2;
                }
                else
                {
                    startX = 0;
                    endX = canvas.Width;
                }

                canvas.DrawRect(startX, startY, endX, endY, paintHighlight);
            }

            // Circle
            if (_selectionState == DaySelectionState.SinglePoint ||
                _selectionState == DaySelectionState.StartPoint ||
                _selectionState == DaySelectionState.EndPoint)
            {
                var paintCircle = new Paint
                {
                    Color = _accentColor,
                };

                var width = canvas.Width;
                var height = canvas.Height;

                var centerX = width / 2;
                var centerY = height / 2;
                var ratio = 0.75f;
                // The radius is 75% of half the height, and height / 2 is integer division. For
                // example, a 100-pixel cell gives 37.5, and an 85-pixel cell gives 42 * 0.75 =
                // 31.5.
                var radius = (height / 2) * ratio;

                canvas.DrawCircle(centerX, centerY, radius, paintCircle);
            }

            // Day number
            var paintDay = new Paint();
            {
                // These braces are a plain block, not an object initializer. The paint copies the
                // view's text size, typeface and current text colour, so an applied text
                // appearance shows in the drawn number.
                paintDay.TextAlign = Align.Center;
                paintDay.TextSize = TextSize;
                paintDay.SetTypeface(Typeface);
                paintDay.Color = new Color(CurrentTextColor);
            };

            var textX = canvas.Width / 2;
            // Subtracting half the sum of ascent and descent, where ascent is negative, centres
            // the glyphs vertically. For example, ascent -30 and descent 8 on a 100-pixel cell
            // give y = 50 + 11 = 61.
            var textY = (int)(canvas.Height / 2 - (paintDay.Descent() + paintDay.Ascent()) / 2);

            canvas.DrawText(_day.Day.ToString(), textX, textY, paintDay);
        }

        public void UpdateStyle(DayStyle dayStyle, Color accentColor, Color selectBackgroundColor)
        {
            _style = dayStyle;
            _accentColor = accentColor;
            _selectBackgroundColor = selectBackgroundColor;

            // A text appearance is applied only when the style names one. The colour and size it
            // sets are what OnDraw reads back.
            if (_style.TextResId.HasValue)
                TextViewCompat.SetTextAppearance(this, _style.TextResId.Value);

            Invalidate();
        }

        public void UpdateClickListener(bool enabled, IDaysListener daysListener)
        {
            // A disabled day drops its click listener, so OnClick cannot run, but the days
            // listener is still stored.
            Clickable = enabled;
            SetOnClickListener(enabled ? this : null);
            _daysListener = daysListener;
        }

        public void UpdateSelectionState(DaySelectionState daySelectionState)
        {
            _selectionState = daySelectionState;
            Invalidate();
        }

        public void OnClick(View v)
        {
            _daysListener?.OnDayPick(_day);
        }
    }

}
