/*
 * Drives the outfitter calendar page: it picks a hunt territory, loads that territory's events for
 * a window around the displayed month, and routes taps on events or the add button to the matching
 * editor or booking screen. The chosen territory id lives in the settings service, which
 * UpdateTerritory, SelectTerritory and UpdateEvents all read or write, while _currentTerritoryId
 * and TerritoryName mirror it for the page. Loads normally run a cached read before a network
 * read. Messenger notices about updated or deleted events trigger a network reload of the events.
 */
using System;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Models;
using System.Linq;
using Selrerix.Hunt.Commands.Territories.Outfitter;
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Hunt.Infrastructure;
using System.Threading;
using System.Threading.Tasks;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.Commands.Calendar.Outfitter;
using Selrerix.Hunt.ViewModels.BookingsOutfitterViewModels;
using Selrerix.Mobile.Services;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace Selrerix.Hunt.ViewModels.CalendarViewModels
{
  public class CalendarViewModel : PageViewModel
  {
    /// <summary>
    /// Starts as the first day of the current month. UpdateEvents reads only its year and month, so
    /// any day within a month selects the same window.
    /// </summary>
    private DateTime _currentDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
    private DateTime _selectedDate = DateTime.Now.Date;
    
    private GetTerritoriesResponse _territories;
    private int? _currentTerritoryId;
    private string _territoryName;
    /// <summary>
    /// Source for the latest events fetch. Each UpdateEvents call cancels the previous token before
    /// creating its own, so an earlier fetch still in flight is signalled to stop.
    /// </summary>
    private CancellationTokenSource _updateEventsTcs;
    
    private bool _canSelectTerritory;
    private bool _updatingTerritory;
    private bool _updatingCalendarEvents;
    
    private readonly MvxSubscriptionToken _calendarEventUpdatedToken;
    private readonly MvxSubscriptionToken _calendarEventDeletedToken;
    private readonly ITerritoriesService _territoriesService;
    private readonly ICalendarService _calendarService;
    private readonly ISettingsService _settingsService;
    private readonly IMvxMessenger _mvxMessenger;
    
    public MvxObservableCollection<CalendarEventItemViewModel> CalendarEvents { get; } = new();

    public DateTime CurrentDate
    {
      get => _currentDate;
      set
      {
        SetProperty(ref _currentDate, value);
        // Runs on every assignment, even of the same month, because SetProperty's result is not
        // checked.
        ExceptionGuardedCall(RefreshEvents);
      }
    }

    public DateTime SelectedDate
    {
      get => _selectedDate;
      set => SetProperty(ref _selectedDate, value);
    }

    public string TerritoryName
    {
      get => _territoryName;
      private set => SetProperty(ref _territoryName, value);
    }

    public bool CanSelectTerritory
    {
      get => _canSelectTerritory;
      private set => SetProperty(ref _canSelectTerritory, value);
    }

    public bool UpdatingTerritory
    {
      get => _updatingTerritory;
      private set => SetProperty(ref _updatingTerritory, value);
    }

    public bool UpdatingCalendarEvents
    {
      get => _updatingCalendarEvents;
      private set => SetProperty(ref _updatingCalendarEvents, value);
    }

    public CalendarViewModel(
      ITerritoriesService territoriesService,
      ICalendarService calendarService,
      ISettingsService settingsService,
      IMvxMessenger mvxMessenger)
    {
      _territoriesService = territoriesService;
      _calendarService = calendarService;
      _settingsService = settingsService;
      _mvxMessenger = mvxMessenger;
      SelectTerritoryCommand = CreateAsyncCommand(nameof(SelectTerritoryCommand), SelectTerritory);
      AddEventCommand = CreateAsyncCommand(nameof(AddEventCommand), AddEvent);
      SelectEventCommand = CreateAsyncCommand<int>(nameof(SelectEventCommand), SelectEvent);
      // Reloads events from the network whenever an event is saved or deleted elsewhere. The
      // tokens are held so ViewDestroy can end the subscriptions.
      _calendarEventUpdatedToken = _mvxMessenger.Subscribe<CalendarEventUpdatedEvent>(e => ExceptionGuardedCall(() => UpdateEvents(DataReadMode.PriorityNetwork)));
      _calendarEventDeletedToken = _mvxMessenger.Subscribe<CalendarEventDeletedEvent>(e => ExceptionGuardedCall(() => UpdateEvents(DataReadMode.PriorityNetwork)));
    }

    public override Task Initialize()
    {
      // Only a logged-in user with an outfitter role gets data. The cached load fills the page
      // quickly, and the network reload then refreshes it and marks the calendar viewed.
      if (AuthenticationService.IsLoggedIn && AccountService.CurrentUserRoles.ContainsOutfitterRole())
      {
        ExceptionGuardedCall(UpdateCalendarFromCache);
        ExceptionGuardedCall(ReloadCalendar);
      }

      return base.Initialize();
    }

    public override void ViewAppeared()
    {
      base.ViewAppeared();
      ExceptionGuardedCall(MarkCalendarAsViewed);
    }

    protected override void AppActivated()
    {
      base.AppActivated();
      // Returning to the app marks the calendar viewed only while this page is presented.
      if (IsPresented)
        ExceptionGuardedCall(MarkCalendarAsViewed);
    }

    public override void ViewDestroy(bool viewFinishing = true)
    {
      base.ViewDestroy(viewFinishing);

      // Subscriptions end only when the view is finishing; a view destroyed without finishing
      // keeps receiving updates.
      if (viewFinishing)
      {
        _calendarEventUpdatedToken?.Dispose();
        _calendarEventDeletedToken?.Dispose();
      }
    }

    public IMvxAsyncCommand SelectTerritoryCommand { get; }

    private async Task SelectTerritory()
    {
      // With fewer than two territories there is nothing to choose, matching CanSelectTerritory.
      if (_territories is null || _territories.TotalCount < 2)
        return;

      var currentTerritory = _territories.Items.FirstOrDefault(x => x.Id == _settingsService.CalendarTerritoryId);

      var newTerritory = await UserInteraction.SelectItemFromSmallList(
        _territories.Items,
        currentTerritory,
        "Select your hunt territory",
        territory => territory.Name);

      // A null result leaves the territory and events untouched. Otherwise the id is stored in the
      // settings before the refresh, because UpdateEvents reads it from there.
      if (newTerritory != null)
      {
        _currentTerritoryId = newTerritory.Id;
        _settingsService.CalendarTerritoryId = newTerritory.Id;
        TerritoryName = newTerritory.Name;
        ExceptionGuardedCall(RefreshEvents);
        ExceptionGuardedCall(MarkCalendarAsViewed);
      }
    }

    public IMvxAsyncCommand AddEventCommand { get; }

    private async Task AddEvent()
    {
      // New events need a territory; the selected day becomes their start date.
      if (_currentTerritoryId.HasValue == false)
      {
        UserInteraction.ShowInfo("Please select your hunt territory first");
        return;
      }

      var request = new EditEventViewRequest
      {
        TerritoryId = _currentTerritoryId.Value,
        TerritoryName = _territoryName,
        StartDate = _selectedDate.Date
      };

      await NavigationService.Navigate<EditEventViewModel, EditEventViewRequest>(request);
    }

    public IMvxAsyncCommand<int> SelectEventCommand { get; }

    private async Task SelectEvent(int eventId)
    {
      var eventItem = CalendarEvents.FirstOrDefault(x => x.EventId == eventId);
      if (eventItem is null)
        return;

      // Blocks and external bookings open in the event editor with the matching edit type. Any
      // other event opens booking details by its public id.
      if (eventItem.IsBlock || eventItem.IsExternalBooking)
      {
        var request = new EditEventViewRequest
        {
          TerritoryId = eventItem.CalendarEvent.TerritoryId,
          TerritoryName = _territoryName,
          CalendarEventId = eventItem.EventId,
          CalendarEventEditType = eventItem.IsBlock ? CalendarEventEditType.Block : CalendarEventEditType.ExternalBooking
        };
      
        await NavigationService.Navigate<EditEventViewModel, EditEventViewRequest>(request);
      }
      else
      {
        var request = new OutfitterBookingDetailsViewRequest
        {
          BookingId = eventItem.CalendarEvent.BookingPublicId
        };
      
        await NavigationService.Navigate<OutfitterBookingDetailsViewModel, OutfitterBookingDetailsViewRequest>(request);
      }
    }

    private async Task UpdateCalendarFromCache()
    {
      await UpdateTerritory(DataReadMode.PriorityCache);
      await UpdateEvents(DataReadMode.PriorityCache);
    }

    private async Task ReloadCalendar()
    {
      await UpdateTerritory(DataReadMode.PriorityNetwork);
      await UpdateEvents(DataReadMode.PriorityNetwork);
      await MarkCalendarAsViewed();
    }

    /// <summary>
    /// Awaited in sequence, so the cached result shows first and the network result then replaces
    /// it.
    /// </summary>
    private async Task RefreshEvents()
    {
      await UpdateEvents(DataReadMode.PriorityCache);
      await UpdateEvents(DataReadMode.PriorityNetwork);
    }

    private async Task UpdateTerritory(DataReadMode readMode)
    {
      UpdatingTerritory = true;

      try
      {
        // Read before fetching so the saved choice survives. If that territory is no longer
        // listed, the first one is used and saved instead.
        var selectedTerritoryId = _settingsService.CalendarTerritoryId;

        _territories = await _territoriesService.GetTerritories(readMode, 0, int.MaxValue);

        if (_territories.TotalCount == 0)
        {
          _currentTerritoryId = null;
          _settingsService.CalendarTerritoryId = null;
          TerritoryName = "No territories avalible";
          CanSelectTerritory = false;
        }
        else
        {
          var selectedTerritory = _territories.Items.FirstOrDefault(x => x.Id == selectedTerritoryId) ??
                                  _territories.Items.First();

          _currentTerritoryId = selectedTerritory.Id;
          _settingsService.CalendarTerritoryId = selectedTerritory.Id;
          TerritoryName = selectedTerritory.Name;
          CanSelectTerritory = _territories.TotalCount > 1;
        }
      }
      finally
      {
        UpdatingTerritory = false;
      }
    }

    private async Task UpdateEvents(DataReadMode readMode)
    {
      UpdatingCalendarEvents = true;
      _updateEventsTcs?.Cancel();
      _updateEventsTcs = new CancellationTokenSource();

      try
      {
        // Uses the settings value, not _currentTerritoryId, so it follows whatever was stored
        // last. With no territory, the list is emptied.
        var currentTerritoryId = _settingsService.CalendarTerritoryId;

        if (!currentTerritoryId.HasValue)
        {
          CalendarEvents.Clear();
          return;
        }

        // The window runs from the first of the previous month to the first of the month two
        // after, three months in all. For displayed month 5, from is the first of month 4 and to
        // is the first of month 7.
        var currentMonth = DateTime.SpecifyKind(new DateTime(_currentDate.Year, _currentDate.Month, 1), DateTimeKind.Local);
        var from = currentMonth.AddMonths(-1);
        var to = currentMonth.AddMonths(2);
        var newEvents = await _calendarService.GetCalendarEvents(readMode, from, to, currentTerritoryId.Value, _updateEventsTcs.Token);
        var currentEvents = CalendarEvents.Select(x => x.CalendarEvent).ToList();

        // Only events lying wholly inside the fetched window can be judged missing; events of this
        // territory outside it are kept as loaded before, and events of other territories are dropped.
        var removedEvents = currentEvents
          .Where(x => x.TerritoryId != currentTerritoryId.Value || (x.From >= from && x.To <= to))
          .Where(x => !newEvents.Events.Any(y => y.Id == x.Id))
          .ToList();

        // Drops events the fetch returned again, so the fresh copies win, along with events judged
        // missing. What remains are older events of this territory lying outside the window.
        currentEvents.RemoveAll(x => newEvents.Events.Any(y => y.Id == x.Id) || removedEvents.Any(y => y.Id == x.Id));

        // No id is left in both lists, so the union joins old and fresh events. Every row is
        // rebuilt, ordered by start time.
        var events = currentEvents
          .Union(newEvents.Events)
          .OrderBy(x => x.From)
          .Select(x => new CalendarEventItemViewModel(x))
          .ToList();

        // Swaps the whole collection in one call rather than item by item.
        CalendarEvents.ReplaceWith(events);
      }
      finally
      {
        UpdatingCalendarEvents = false;
      }
    }

    private async Task MarkCalendarAsViewed()
    {
      // Without a territory there is nothing to mark.
      if (_currentTerritoryId.HasValue == false)
        return;

      await _calendarService.MarkCalendarAsViewed(_currentTerritoryId.Value);
    }
  }
}
