/*
 * Caches outfitter calendar events in the local CalendarEvents table. Reads either fetch from the
 * web API and reconcile the table with the result, or serve from the table alone, depending on the
 * read mode. Create, update and delete go straight to the API and then publish a messenger event
 * so listeners can reload; they never write to the local table. Range reconciliation runs inside
 * the shared SemaphoreLocker's LockAsync, and a LoggedOutEvent subscription empties the whole
 * table.
 */
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Commands.Calendar.Outfitter;
using Selrerix.Hunt.Domain.Calendar;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Dto.Calendar;
using Selrerix.Hunt.Infrastructure.DataUnits;
using Selrerix.Mobile.Infrastructure;
using Selrerix.Mobile.Services;

using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.Services;

public class CalendarService : ICalendarService
{
    private readonly IWebApiService _webApiService;
    private readonly IDatabaseService _databaseService;
    private readonly IMvxMessenger _messenger;
    /// <summary>
    /// The token is kept in a field because the MvvmCross messenger holds subscriptions weakly, so
    /// dropping it would let the logout subscription be collected.
    /// </summary>
    private readonly MvxSubscriptionToken _loggedOutEventToken;

    private SemaphoreLocker _databaseUpdateLocker = new SemaphoreLocker();

    public CalendarService(
        IWebApiService webApiService,
        IDatabaseService databaseService,
        IMvxMessenger mvxMessenger)
    {
        _webApiService = webApiService;
        _databaseService = databaseService;
        _messenger = mvxMessenger;

        // The handler runs on a thread-pool thread and clears cached events for every territory,
        // not just one.
        _loggedOutEventToken = _messenger.SubscribeOnThreadPoolThread<LoggedOutEvent>(async e => await ClearStorage());
    }

	public async Task MarkCalendarAsViewed(int territoryId)
	{
		var request = new CheckCalendarRequest { TerritoryId = territoryId };
        await _webApiService.CheckOutfitterCalendar(request);
	}

    public async Task<GetEventsResponse> GetCalendarEvents(DataReadMode readMode, DateTime from, DateTime to, int territoryId, CancellationToken? token = default(CancellationToken?))
    {
        GetEventsResponse calendarEvents;
        // RefreshAlways and RefreshIfExpire both go to the network; no expiry is checked here, so
        // the two behave alike, and every other mode reads only the cache.
        if (ShouldReloadData(readMode))
        {
            var request = new GetEventsRequest { From = from, To = to, TerritoryId = territoryId };
            calendarEvents = await _webApiService.GetOutfitterCalendarEvents(request, token);
            await UpdateCalendarEventsInStorage(from, to, territoryId, calendarEvents);
        }
        else
        {
            var cachedEvents = await GetCalendarEventsFromStorage(from, to, territoryId);
            // A null storage result becomes an empty list, so the cache path never returns null
            // Events.
            calendarEvents = new GetEventsResponse { Events = cachedEvents?.ToList() ?? new List<GetEventsResponse.Item>() };
        }
        return calendarEvents;
    }

    public async Task<GetEventResponse> GetCalendarEvent(DataReadMode readMode, int eventId)
    {
        GetEventResponse calendarEvent;
        if (ShouldReloadData(readMode))
        {
            calendarEvent = await _webApiService.GetOutfitterCalendarEvent(eventId);
            // This refreshes details only for an event already cached by a list query; an id never
            // stored stays uncached, and the cache path then returns null for it.
            await UpdateCalendarEventInStorage(eventId, calendarEvent);
        }
        else
        {
            calendarEvent = await GetCalendarEventFromStorage(eventId);
        }
        return calendarEvent;
    }

    public async Task CreateCalendarEvent(string title, DateTime from, DateTime to, int territoryId, CalendarLockType blockingType, int? huntId = null, ExternalBookingDetailsDto externalBooking = null)
    {
        // Rebuilding each DateTime from its ticks gives Kind Unspecified, so the API receives the
        // wall-clock value with any Local or Utc kind dropped.
        var request = new CreateEventRequest { Name = title, From = new DateTime(from.Ticks), To = new DateTime(to.Ticks), TerritoryId = territoryId, HuntId = huntId, BlockingType = blockingType, ExternalBooking = externalBooking };
        await _webApiService.CreateOutfitterCalendarEvent(request);
        // A null id is published because the new event's id is not read from the API call.
        _messenger.Publish(new CalendarEventUpdatedEvent(this, null));
    }

    public async Task UpdateCalendarEvent(int eventId, string title, DateTime from, DateTime to, int territoryId, CalendarLockType blockingType, int? huntId = null, ExternalBookingDetailsDto externalBooking = null)
    {
        var request = new UpdateEventRequest { Name = title, From = new DateTime(from.Ticks), To = new DateTime(to.Ticks), TerritoryId = territoryId, HuntId = huntId, BlockingType = blockingType, ExternalBooking = externalBooking };
            await _webApiService.UpdateOutfitterCalendarEvent(eventId, request);
        _messenger.Publish(new CalendarEventUpdatedEvent(this, eventId));
    }

    public async Task DeleteCalendarEvent(int eventId)
    {
        await _webApiService.DeleteOutfitterCalendarEvent(eventId);
        _messenger.Publish(new CalendarEventDeletedEvent(this, eventId));
    }

    private bool ShouldReloadData(DataReadMode readMode)
    {
        return readMode == DataReadMode.RefreshAlways || readMode == DataReadMode.RefreshIfExpire;
    }

    private async Task<IEnumerable<GetEventsResponse.Item>> GetCalendarEventsFromStorage(DateTime from, DateTime to, int territoryId)
    {
        // Only events lying wholly inside the range match; with a range of the 1st to the 7th, an
        // event from the 6th to the 8th is left out.
        var eventUnits = await _databaseService.CalendarEvents.Many(x => x.TerritoryId == territoryId && x.From >= from && x.To <= to);
        var events = eventUnits?.Select(x => x.ToEventItemModel());
        return events;
    }

    private async Task UpdateCalendarEventsInStorage(DateTime from, DateTime to, int territoryId, GetEventsResponse calendarEvents)
    {
        await _databaseUpdateLocker.LockAsync(async () =>
        {
            // All rows of the territory are loaded, but deletion below is limited to the requested
            // window.
            var currentUnits = await _databaseService.CalendarEvents.Many(x => x.TerritoryId == territoryId);
            // A cached row is deleted only if the response lacks it and it lies inside [from, to];
            // rows outside the window survive even when absent from the response.
            var unitsForDelete = currentUnits.Where(x => !calendarEvents.Events.Any(y => y.Id == x.Id) && x.From >= from && x.To <= to);
            if (!unitsForDelete.IsEmpty())
            {
                foreach (var unit in unitsForDelete)
                {
                    await _databaseService.CalendarEvents.Delete(unit.Id);
                }
            }

            // Any cached row present in the response is updated, including rows outside the
            // window.
            var unitsForUpdate = currentUnits.Where(x => calendarEvents.Events.Any(y => y.Id == x.Id));
            if (!unitsForUpdate.IsEmpty())
            {
                foreach (var unit in unitsForUpdate)
                {
                    var updatedUnit = calendarEvents.Events.First(x => x.Id == unit.Id).ToUnit();
                    // The cached CalendarEventDetails are copied onto the fresh unit so a list
                    // refresh keeps details stored by UpdateCalendarEventInStorage.
                    updatedUnit.CalendarEventDetails = unit.CalendarEventDetails;
                    await _databaseService.CalendarEvents.Update(updatedUnit);
                }
            }

            // Response items with no cached row are inserted as new units.
            var eventsToAdd = calendarEvents.Events.Where(x => !currentUnits.Any(y => y.Id == x.Id));
            if (!eventsToAdd.IsEmpty())
            {
                foreach (var calendarEvent in eventsToAdd)
                {
                    await _databaseService.CalendarEvents.Insert(calendarEvent.ToUnit());
                }
            }
        });
    }

    private async Task<GetEventResponse> GetCalendarEventFromStorage(int eventId)
    {
        var eventUnit = await _databaseService.CalendarEvents.FindById(eventId);
        var calendarEvent = eventUnit?.ToEventModel();
        return calendarEvent;
    }

    private async Task UpdateCalendarEventInStorage(int eventId, GetEventResponse calendarEvent)
    {
        var eventUnit = await _databaseService.CalendarEvents.FindById(eventId);
        // Nothing is written for an event that has no cached row.
        if (eventUnit == null)
            return;

        var updatedUnit = calendarEvent.ToUnit();
        // Only the details are replaced; the other fields of the cached row keep their stored
        // values.
        eventUnit.CalendarEventDetails = updatedUnit.CalendarEventDetails;
        await _databaseService.CalendarEvents.Update(eventUnit);
    }

    private async Task ClearStorage()
    {
		await _databaseService.CalendarEvents.DeleteAll();
    }
}
