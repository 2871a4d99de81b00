/*
 * Outfitter calendar contract keyed by territory id: mark the calendar viewed, list events in a
 * date range with an optional nullable cancellation token, read one event, and create, update or
 * delete events. Create and update share their parameters, with the event id placed first for
 * update. The hunt id and the external booking default to absent.
 */
using Selrerix.Hunt.Commands.Calendar.Outfitter;
using Selrerix.Mobile.Services;
using System;
using System.Threading;
using System.Threading.Tasks;
using Selrerix.Hunt.Domain.Calendar;
using Selrerix.Hunt.Dto.Calendar;

namespace Selrerix.Hunt.Services;

public interface ICalendarService
{
    Task MarkCalendarAsViewed(int territoryId);

    Task<GetEventsResponse> GetCalendarEvents(DataReadMode readMode, DateTime from, DateTime to, int territoryId, CancellationToken? token = default);

    Task<GetEventResponse> GetCalendarEvent(DataReadMode readMode, int eventId);

    Task CreateCalendarEvent(string title, DateTime from, DateTime to, int territoryId, CalendarLockType blockingType, int? huntId = default, ExternalBookingDetailsDto externalBooking = null);

    Task UpdateCalendarEvent(int eventId, string title, DateTime from, DateTime to, int territoryId, CalendarLockType blockingType, int? huntId = default, ExternalBookingDetailsDto externalBooking = null);
    
    Task DeleteCalendarEvent(int eventId);
}
