/*
 * Mirrors the view model's CalendarEvents into a ScheduleCalendarView and forwards the calendar's
 * callbacks back to the view model. Both the blocked-day list and the event list are rebuilt from
 * scratch on every collection change. Each block event is expanded into the days it covers, with
 * overlaps merged and sorted. The fragment listens as ICalendarListener: month changes, date
 * picks, event taps and add requests become view model property updates or command calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.Widget;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Droid.Extensions;
using Selrerix.Hunt.Droid.Infrastructure;
using Selrerix.Hunt.ViewModels.CalendarViewModels;
using Selrerix.Mobile.Droid.Infrastructure;
using Selrerix.Mobile.Droid.Views.ScheduleCalendar;

namespace Selrerix.Hunt.Droid.Views.CalendarViews
{
    public class CalendarFragment : Fragment<CalendarViewModel>,
        ICalendarListener
    {
        protected override int LayoutResource => Resource.Layout.FragmentCalendar;
        
        private ScheduleCalendarView _calendar;
        
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            _calendar = view.FindViewById<ScheduleCalendarView>(Resource.Id.CalendarView);
            // The fragment itself receives the calendar's callbacks, implemented at the bottom of
            // this class.
            _calendar.SetCalendarListener(this);
            // The handler uses _calendar, so it is subscribed only after the view is found; it is
            // removed again in OnDestroy.
            ViewModel.CalendarEvents.CollectionChanged += CalendarEventsCollectionChanged;
            // Fills the calendar right away, since the collection may already hold events before
            // any change is raised.
            UpdateCalendarEvents();
        }

        public override void OnResume()
        {
            base.OnResume();
            HuntViewHelper.UpdateUiByMode(Activity);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            ViewModel.CalendarEvents.CollectionChanged -= CalendarEventsCollectionChanged;
        }

        protected override void SetupToolbar(View view)
        {
            base.SetupToolbar(view);
            
            BindableActivity.SupportActionBar.Title = ResourceHelper.GetResourceString(
                Resource.String.DatesCalendarViewTitle
            );
        }
        
        private void CalendarEventsCollectionChanged(
            object sender,
            System.Collections.Specialized.NotifyCollectionChangedEventArgs e
        ) => UpdateCalendarEvents();
        
        /// <summary>
        /// Replaces both calendar lists wholesale, not incrementally, so any add, remove or reset
        /// gives the same result.
        /// </summary>
        private void UpdateCalendarEvents()
        {
            _calendar.BlockedDays = ViewModel.CalendarEvents
                .Where(x => x.IsBlock)
                .SelectMany(x =>
                {
                    var dateRange = new List<DateTime>();
                    
                    // A multi-day block covers every day from StartDate.Date to EndDate.Date
                    // inclusive, so a block running from the afternoon of day 3 to the morning of
                    // day 5 yields days 3, 4 and 5. A single-day block stops after one pass,
                    // because the day after the start no longer equals it. A multi-day block whose
                    // end precedes its start yields no days.
                    for (var iDate = x.StartDate.Date; x.IsMultiDay
                            ? iDate <= x.EndDate.Date
                            : iDate == x.StartDate.Date;
                        iDate = iDate.AddDays(1))
                    {
                        dateRange.Add(iDate);
                    }
                    
                    return dateRange;
                })
                .Distinct()
                .OrderBy(x => x.Date)
                .ToList();
            
            _calendar.CalendarEvents = ViewModel.CalendarEvents.Select(x =>
                new CalendarEvent
                {
                    Id = x.EventId,
                    StartDate = x.StartDate,
                    EndDate = x.IsMultiDay
                        ? x.EndDate
                        : x.StartDate,
                    Title = x.Title,
                    Subtitle = x.Subtitle,
                    AvatarUrl = "placeholder",
                    UpdateAvatar = (imageView) =>
                    {
                        // Clears any image left in a reused image view.
                        imageView.SetImageDrawable(null);
                    },
                    Properties = CreateEventProperties(x),
                    Color = x.IsBlock
                        ? new Android.Graphics.Color(
                            AndroidX.Core.Content.ContextCompat.GetColor(Context, Resource.Color.calendar_event_block))
                        : x.IsExternalBooking
                            ? new Android.Graphics.Color(
                                AndroidX.Core.Content.ContextCompat.GetColor(Context, Resource.Color.calendar_event_external_booking))
                            : new Android.Graphics.Color(
                                AndroidX.Core.Content.ContextCompat.GetColor(Context, Resource.Color.calendar_event_personal)),
                    IsExternal = x.IsExternalBooking,
                    IsBlock = x.IsBlock
                }
            ).ToList();
        }

        /// <summary>
        /// Date is always included; Hunt and Persons are added only when IsEmpty reports them as
        /// non-empty.
        /// </summary>
        internal static Dictionary<string, string> CreateEventProperties(CalendarEventItemViewModel item)
        {
            var properties = new Dictionary<string, string>
            {
                {"Date", item.Date}
            };

            if (!item.Hunt.IsEmpty())
            {
                properties.Add("Hunt", item.Hunt);
            }

            if (!item.Persons.IsEmpty())
            {
                properties.Add("Persons", item.Persons);
            }

            return properties;
        }

        public void OnMonthChange(DateTime dateTime)
        {
            // Only the date part is stored, so the time of day from the callback is dropped.
            ViewModel.CurrentDate = dateTime.Date;
        }

        public void OnDatePick(DateTime dateTime)
        {
            // The full DateTime is stored here, unlike OnMonthChange.
            ViewModel.SelectedDate = dateTime;
        }

        public void OnEventSelect(CalendarEvent calendarEvent)
        {
            // The calendar event's Id was filled from the view model item's EventId, so the
            // command receives that id back.
            ViewModel.SelectEventCommand.Execute(calendarEvent.Id);
        }

        public void OnAddEvent()
        {
            ViewModel.AddEventCommand.Execute();
        }

        public void OnAppereanceChange(bool grid)
        {
        }
    }
}
