/*
 * Turns one calendar event record from the events response into read-only display values for a
 * calendar list row. The constructor computes every property once, through private helpers that
 * decide the event's kind (block, external booking, or own booking), build the title and date
 * texts, and count people. The record itself is kept so the calendar page can read its territory
 * and booking id when a row is picked. The page also collects these records back when it merges
 * refreshed events.
 */
using System;
using Humanizer;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Commands.Calendar.Outfitter;
using Selrerix.Hunt.Domain.Hunts;

namespace Selrerix.Hunt.ViewModels.CalendarViewModels
{
  public class CalendarEventItemViewModel : ItemViewModel
  {
    private int _eventId;
    private DateTime _startDate;
    private DateTime _endDate;
    private string _title;
    private string _subtitle;
    private string _date;
    private string _hunt;
    private string _persons;
    private bool _isBlock;
    private bool _isExternalBooking;
    private bool _isMultiDay;

    public int EventId
    {
      get => _eventId;
      private set => SetProperty(ref _eventId, value);
    }

    public DateTime StartDate
    {
      get => _startDate;
      private set => SetProperty(ref _startDate, value);
    }

    public DateTime EndDate
    {
      get => _endDate;
      private set => SetProperty(ref _endDate, value);
    }

    public string Title
    {
      get => _title;
      private set => SetProperty(ref _title, value);
    }

    public string Subtitle
    {
      get => _subtitle;
      private set => SetProperty(ref _subtitle, value);
    }

    public string Date
    {
      get => _date;
      private set => SetProperty(ref _date, value);
    }

    public string Hunt
    {
      get => _hunt;
      private set => SetProperty(ref _hunt, value);
    }

    public string Persons
    {
      get => _persons;
      private set => SetProperty(ref _persons, value);
    }

    public bool IsBlock
    {
      get => _isBlock;
      private set => SetProperty(ref _isBlock, value);
    }

    public bool IsExternalBooking
    {
      get => _isExternalBooking;
      private set => SetProperty(ref _isExternalBooking, value);
    }

    public bool IsMultiDay
    {
      get => _isMultiDay;
      private set => SetProperty(ref _isMultiDay, value);
    }

    /// <summary>
    /// Kept as received. The calendar page reads TerritoryId and BookingPublicId from it on
    /// selection and gathers these records back when merging fetched events.
    /// </summary>
    internal GetEventsResponse.Item CalendarEvent { get; private set; }

    public CalendarEventItemViewModel(GetEventsResponse.Item calendarEvent)
    {
      // Each value is computed once here and the private setters are not called again in this
      // class, so a changed event needs a new item.
      EventId = calendarEvent.Id;
      StartDate = calendarEvent.From;
      EndDate = calendarEvent.To;
      Title = GetTitle(calendarEvent);
      Subtitle = GetSubtitle(calendarEvent);
      Date = GetIntervalOrDate(calendarEvent);
      Persons = GetPersons(calendarEvent);
      Hunt = GetHunt(calendarEvent);
      IsBlock = GetIsBlock(calendarEvent);
      IsExternalBooking = GetIsExternal(calendarEvent);
      IsMultiDay = GetIsMultiDay(calendarEvent);
      CalendarEvent = calendarEvent;
    }

    /// <summary>
    /// A block is an event with neither a booking public id nor an external booking; the page opens
    /// blocks in the event editor rather than in booking details.
    /// </summary>
    private bool GetIsBlock(GetEventsResponse.Item calendarEvent)
    {
      return calendarEvent.BookingPublicId.IsEmpty() && calendarEvent.ExternalBooking == null;
    }

    private bool GetIsExternal(GetEventsResponse.Item calendarEvent)
    {
      return calendarEvent.ExternalBooking != null;
    }

    /// <summary>
    /// Multi-day when HuntUtils.GetDuration of From and To is above one; this chooses the interval
    /// text over a single date.
    /// </summary>
    private bool GetIsMultiDay(GetEventsResponse.Item calendarEvent)
    {
      return HuntUtils.GetDuration(calendarEvent.From, calendarEvent.To) > 1;
    }

    /// <summary>
    /// Takes the first label available: an explicit Name; then the customer's full name, or their
    /// email when that is empty; then the external contact name, each followed by the persons count
    /// in parentheses; and last the booking public id.
    /// </summary>
    private string GetTitle(GetEventsResponse.Item calendarEvent)
    {
      if (!calendarEvent.Name.IsEmpty())
      {
        return calendarEvent.Name;
      }

      if (calendarEvent.BookingCustomer != null)
      {
        var customerName = GetCustomerName(calendarEvent);
        return !customerName.IsEmpty() ? $"{customerName} ({GetPersons(calendarEvent)})" : $"{calendarEvent.BookingCustomer.Email} ({GetPersons(calendarEvent)})";
      }

      if (calendarEvent.ExternalBooking != null)
      {
        return $"{calendarEvent.ExternalBooking.ContactName} ({GetPersons(calendarEvent)})";
      }

      return calendarEvent.BookingPublicId;
    }

    /// <summary>
    /// Only events with a hunt id put the hunt name on its own line above the date text; blocks and
    /// all other events show just the date text.
    /// </summary>
    private string GetSubtitle(GetEventsResponse.Item calendarEvent)
    {
      if (GetIsBlock(calendarEvent))
        return GetIntervalOrDate(calendarEvent);
      if (calendarEvent.HuntId.HasValue)
        return calendarEvent.HuntName + Environment.NewLine + GetIntervalOrDate(calendarEvent);
      return GetIntervalOrDate(calendarEvent);
    }

    private string GetIntervalOrDate(GetEventsResponse.Item calendarEvent)
    {
      return GetIsMultiDay(calendarEvent) ? GetDatesInterval(calendarEvent) : GetDateWithYear(calendarEvent.From);
    }

    /// <summary>
    /// Same-year ranges print the year once after both dates, and ranges crossing a year print it
    /// on each date. Both end with the day count from Humanizer's ToQuantity, e.g. a three-day span
    /// adds "(3 days)".
    /// </summary>
    private string GetDatesInterval(GetEventsResponse.Item calendarEvent)
    {
      if (calendarEvent.From.Year == calendarEvent.To.Year)
        return $"{GetDate(calendarEvent.From)} - {GetDate(calendarEvent.To)}, {GetYear(calendarEvent.From)} ({GetTotalDays(calendarEvent)})";
      return $"{GetDateWithYear(calendarEvent.From.Date)} - {GetDateWithYear(calendarEvent.To.Date)} ({GetTotalDays(calendarEvent)})";
    }

    /// <summary>
    /// Uses the current culture: day without a leading zero, then the abbreviated month name.
    /// </summary>
    private string GetDate(DateTime date)
    {
      return date.ToString("d MMM");
    }

    private string GetDateWithYear(DateTime date)
    {
      return date.ToString("d MMM, yyyy");
    }

    private string GetYear(DateTime date)
    {
      return date.ToString("yyyy");
    }

    private string GetTotalDays(GetEventsResponse.Item calendarEvent)
    {
      return "day".ToQuantity(HuntUtils.GetDuration(calendarEvent.From, calendarEvent.To));
    }

    private string GetHunt(GetEventsResponse.Item calendarEvent)
    {
      return calendarEvent.HuntName;
    }

    /// <summary>
    /// First name, with the last name appended after a space only when it is not empty.
    /// </summary>
    private string GetCustomerName(GetEventsResponse.Item calendarEvent)
    {
      if (calendarEvent.BookingCustomer == null)
      {
        return null;
      }

      var name = calendarEvent.BookingCustomer.FirstName;

      if (!calendarEvent.BookingCustomer.LastName.IsEmpty())
      {
        name += " " + calendarEvent.BookingCustomer.LastName;
      }

      return name;
    }

    /// <summary>
    /// External bookings use their customer count. Otherwise the count is hunters plus guests, with
    /// a missing count taken as zero, so 2 hunters and no guests gives "2 persons"; when both are
    /// missing the result is null.
    /// </summary>
    private string GetPersons(GetEventsResponse.Item calendarEvent)
    {
      if (calendarEvent.ExternalBooking != null)
      {
        return "person".ToQuantity(calendarEvent.ExternalBooking.CustomersCount);
      }

      var persons = calendarEvent.BookingHuntersCount ?? calendarEvent.BookingGuestsCount;

      return persons.HasValue ? "person".ToQuantity(calendarEvent.BookingHuntersCount.GetValueOrDefault() + calendarEvent.BookingGuestsCount.GetValueOrDefault()) : null;
    }
  }
}
