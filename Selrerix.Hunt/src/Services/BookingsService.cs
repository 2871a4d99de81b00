/*
 * Keeps hunter and outfitter bookings in step between the web API and a local database, and
 * announces changes over the MvvmCross messenger. Read methods take a DataReadMode: Remote and
 * ForceRemote fetch from the API and write the result to storage, while any other mode rebuilds
 * the response from stored units. Actions such as cancel, move, confirm, decline, accept and block
 * territory post a request, then re-fetch that booking's details remotely, which rewrites its
 * stored unit and publishes BookingUpdatedEvent. Login reloads the first page of bookings for the
 * user's role, logout empties both booking tables, and booking push notifications re-fetch a
 * single booking.
 */
#nullable enable
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Api.Models.Hunts;
using Selrerix.Hunt.Commands.Bookings;
using HunterCommands = Selrerix.Hunt.Commands.Bookings.Hunter;
using OutfitterCommands = Selrerix.Hunt.Commands.Bookings.Outfitter;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Dto.Bookings;
using Selrerix.Hunt.Infrastructure;
using Selrerix.Hunt.Infrastructure.DataUnits;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Domain.Booking;
using Selrerix.Hunt.Domain.Calendar;
using Selrerix.Hunt.Domain.PushNotifications;
using Microsoft.Extensions.Logging;
using MvvmCross.Plugin.Messenger;
using Selrerix.Mobile.Services;
using Selrerix.Mobile.Extensions;
using Selrerix.Mobile.Exceptions;

namespace Selrerix.Hunt.Services;


public class BookingsService : IBookingsService
{
    private readonly IAccountService _accountService;
    private readonly IWebApiService _webApiService;
    private readonly IDatabaseService _databaseService;
    private readonly ICurrencyService _currencyService;
    private readonly IMvxMessenger _messenger;
    private readonly ILogger _logger;

    /// <summary>
    /// The tokens are kept in fields for the service's lifetime because MvvmCross holds
    /// subscriptions weakly and drops a subscription once its token is garbage collected.
    /// </summary>
    private readonly MvxSubscriptionToken _loggedInEventToken;
    private readonly MvxSubscriptionToken _loggedOutEventToken;
    private readonly MvxSubscriptionToken _pushNotificationReceivedEventToken;

    /// <summary>
    /// Set while ReloadBookings runs and read through IsReloading, so a view that appears
    /// mid-reload can tell that a BookingsReloadEvent is still to come.
    /// </summary>
    private bool _isReloading = false;

    public BookingsService(
        IAccountService accountService,
        IWebApiService webApiService,
        IDatabaseService databaseService,
        ICurrencyService currencyService,
        IMvxMessenger messenger,
        ILogger<BookingsService> logger)
    {
        _accountService = accountService;
        _webApiService = webApiService;
        _databaseService = databaseService;
        _currencyService = currencyService;
        _messenger = messenger;
        _logger = logger;

        // Each login reloads the first page of bookings from the API, which replaces the cached
        // list for the new account.
        _loggedInEventToken = _messenger.SubscribeOnMainThread<LoggedInEvent>(
            async _ => await ReloadBookings());

        // Logout empties both booking tables, so a later Local read cannot return the previous
        // account's bookings.
        _loggedOutEventToken = _messenger.SubscribeOnMainThread<LoggedOutEvent>(
            async _ => await ClearStorage());

        // The handler is synchronous; PushNotificationReceived starts the async fetch itself and
        // does not await it.
        _pushNotificationReceivedEventToken = _messenger.SubscribeOnMainThread<PushNotificationReceivedEvent>(
            e => PushNotificationReceived(e.Notification));
    }

    //-----------------------------------------------------------------------------
    // Properties

    public bool IsReloading => _isReloading;

    public string? CurrentBookingId { get; set; }

    //-----------------------------------------------------------------------------
    // Hunter bookings

    public async Task<HunterCommands.GetBookingsResponse> GetHunterBookings(DataReadMode readMode, int index, int size)
    {
        HunterCommands.GetBookingsResponse bookings;

        // Remote and ForceRemote are handled alike here; ShouldReloadData maps both to true.
        if (ShouldReloadData(readMode))
        {
            var request = new HunterCommands.GetBookingsRequest
            {
                PageIndex = index,
                PageSize = size
            };

            bookings = await _webApiService.GetHunterBookings(request);
            // The fetched page replaces the whole cached hunter list, so after reading page 2 only
            // page 2's items remain stored.
            await UpdateHunterBookingsInStorage(bookings.Items);
        }
        else
        {
            var cachedBookings = await GetHunterBookingsFromStorage();
            // The cache is returned as one page holding every stored item, and index and size are
            // not applied; for example, 7 stored bookings give TotalCount 7, PageIndex 0 and
            // PageSize 7. When storage returns null, Items is null and both counts are 0.
            bookings = new HunterCommands.GetBookingsResponse
            {
                Items = cachedBookings?.ToList(),
                TotalCount = cachedBookings?.Count() ?? 0,
                PageIndex = 0,
                PageSize = cachedBookings?.Count() ?? 0
            };
        }

        return bookings;
    }

    /// <summary>
    /// Remote modes send currency and key to the API and store the answer as the booking's unit;
    /// other modes read the stored unit by booking id and return null when none matches.
    /// </summary>
    public async Task<HunterCommands.GetBookingDetailsResponse> GetHunterBookingDetails(DataReadMode readMode, string bookingId, Currency currency, string? key)
    {
        HunterCommands.GetBookingDetailsResponse bookingDetails;

        if (ShouldReloadData(readMode))
        {
            var request = new HunterCommands.GetBookingDetailsRequest
            {
                Currency = currency,
                Key = key
            };

            bookingDetails = await _webApiService.GetHunterBookingDetails(bookingId, request);
            // Only this booking's row is inserted or updated; the rest of the cached list is left
            // as it is.
            await UpdateHunterBookingDetailsInStorage(bookingDetails);
        }
        else
        {
            bookingDetails = await GetHunterBookingDetailsFromStorage(bookingId);
        }

        return bookingDetails;
    }

    /// <summary>
    /// After the API call succeeds, ReloadHunterBooking re-fetches the details in the current
    /// currency and publishes BookingUpdatedEvent; an exception from the API call propagates and
    /// nothing is reloaded or published.
    /// </summary>
    public async Task<HunterCommands.GetBookingDetailsResponse> CancelHunterBooking(string bookingId, string? key, string? reason)
    {
        var request = new HunterCommands.CancelBookingRequest
        {
            Key = key,
            Reason = reason
        };

        await _webApiService.CancelHunterBooking(bookingId, request);
        return await ReloadHunterBooking(bookingId, key);
    }

    /// <summary>
    /// Same post-then-reload pattern as CancelHunterBooking; the comment is sent as Remarks and the
    /// key is passed on to the reload.
    /// </summary>
    public async Task<HunterCommands.GetBookingDetailsResponse> MoveHunterBooking(string bookingId, string key, DateTime arrivalDate, string comment)
    {
        var request = new HunterCommands.MoveBookingRequest
        {
            Key = key,
            Remarks = comment,
            NewArrivalDate = arrivalDate
        };

        await _webApiService.MoveHunterBooking(bookingId, request);
        return await ReloadHunterBooking(bookingId, key);
    }

    public async Task<HunterCommands.GetBookingDetailsResponse> ConfirmMoveHunterBooking(string bookingId, string key)
    {
        var request = new HunterCommands.ConfirmBookingMovementRequest
        {
            Key = key,
        };

        await _webApiService.ConfirmMoveHunterBooking(bookingId, request);
        return await ReloadHunterBooking(bookingId, key);
    }

    public async Task<HunterCommands.GetBookingDetailsResponse> DeclineMoveHunterBooking(string bookingId, string key, string comment)
    {
        var request = new HunterCommands.DeclineBookingMovementRequest
        {
            Key = key,
            Remarks = comment
        };

        await _webApiService.DeclineMoveHunterBooking(bookingId, request);
        return await ReloadHunterBooking(bookingId, key);
    }

    public async Task<GetHuntBookDetailsResponse> GetBookHuntDetails(BookingParameters bookingParameters)
    {
        // Builds a price and detail query for a new booking and writes nothing to storage.
        // Currency must be set on the parameters because it is read through the null-forgiving
        // operator. Each species order entry is copied with its TourSpeciesId sent as
        // HuntSpeciesId, and a null SpeciesOrder stays null.
        var request = new GetHuntBookDetailsRequest
        {
            Currency = bookingParameters.Currency!.Value,
            VoucherCode = bookingParameters.PromoCode,
            HuntId = bookingParameters.HuntId,
            ArrivalDate = bookingParameters.ArrivalDate,
            DepartureDate = bookingParameters.DepartureDate,
            NumberOfPackages = bookingParameters.NumberOfPackages,
            HuntersCount = bookingParameters.HuntersCount,
            GuestsCount = bookingParameters.GuestsCount,
            SelectedAccommodationId = bookingParameters.SelectedAccommodationId,
            SpeciesOrder = bookingParameters.SpeciesOrder?
                .Select(x => new NewBookingSpeciesOrderDto
                {
                    HuntSpeciesId = x.TourSpeciesId,
                    Count = x.Count
                })
                .ToList()
        };

        return await _webApiService.GetBookHuntDetails(request);
    }

    //-----------------------------------------------------------------------------
    // Outfitter bookings

    public async Task<OutfitterCommands.GetBookingsResponse> GetOutfitterBookings(DataReadMode readMode, int index, int size, IList<BookingState>? states = null)
    {
        OutfitterCommands.GetBookingsResponse bookings;

        // Unlike the hunter list, the outfitter request also passes the optional state filter to
        // the API.
        if (ShouldReloadData(readMode))
        {
            var request = new OutfitterCommands.GetBookingsRequest
            {
                PageIndex = index,
                PageSize = size,
                States = states
            };

            bookings = await _webApiService.GetOutfitterBookings(request);
            // The returned page replaces every cached outfitter booking, the same way hunter
            // bookings are replaced.
            await UpdateOutfitterBookingsInStorage(bookings.Items);
        }
        else
        {
            var cachedBookings = await GetOutfitterBookingsFromStorage(index, size, states);
            // Here PageIndex and PageSize echo the caller's arguments, and TotalCount is the
            // number of items this cached page holds.
            bookings = new OutfitterCommands.GetBookingsResponse
            {
                Items = cachedBookings?.ToList(),
                TotalCount = cachedBookings?.Count() ?? 0,
                PageIndex = index,
                PageSize = size
            };
        }

        return bookings;
    }

    public async Task<OutfitterCommands.GetBookingDetailsResponse> GetOutfitterBookingDetails(DataReadMode readMode, string bookingId)
    {
        OutfitterCommands.GetBookingDetailsResponse bookingDetails;

        // Remote modes fetch and store the details; other modes return the stored unit, or null
        // when the booking is not stored.
        if (ShouldReloadData(readMode))
        {
            bookingDetails = await _webApiService.GetOutfitterBookingDetails(bookingId);
            await UpdateOutfitterBookingDetailsInStorage(bookingDetails);
        }
        else
        {
            bookingDetails = await GetOutfitterBookingDetailsFromStorage(bookingId);
        }

        return bookingDetails;
    }

    public async Task<OutfitterCommands.GetBookingDetailsResponse> AcceptOutfitterBooking(string bookingId)
    {
        // The confirm request carries no fields; the booking id in the call identifies the
        // booking.
        var request = new OutfitterCommands.ConfirmBookingRequest();
        await _webApiService.ConfirmOutfitterBooking(bookingId, request);
        return await ReloadOutfitterBooking(bookingId);
    }

    public async Task<OutfitterCommands.GetBookingDetailsResponse> DeclineOutfitterBooking(string bookingId, string reason)
    {
        var request = new OutfitterCommands.DeclineBookingRequest
        {
            Reason = reason
        };

        await _webApiService.DeclineOutfitterBooking(bookingId, request);
        return await ReloadOutfitterBooking(bookingId);
    }

    public async Task<OutfitterCommands.GetBookingDetailsResponse> CancelOutfitterBooking(string bookingId, string reason)
    {
        var request = new OutfitterCommands.CancelBookingRequest
        {
            Reason = reason
        };

        await _webApiService.CancelOutfitterBooking(bookingId, request);
        return await ReloadOutfitterBooking(bookingId);
    }

    public async Task<OutfitterCommands.GetBookingDetailsResponse> MoveOutfitterBooking(string bookingId, DateTime arrivalDate, string comment)
    {
        var request = new OutfitterCommands.MoveBookingRequest
        {
            NewArrivalDate = arrivalDate,
            Remarks = comment
        };

        await _webApiService.MoveOutfitterBooking(bookingId, request);
        return await ReloadOutfitterBooking(bookingId);
    }

    public async Task<OutfitterCommands.GetBookingDetailsResponse> ChangeBlockTerritoryOutfitterBooking(string bookingId, bool blockTerritory)
    {
        // True maps to CalendarLockType.BlockTerritory and false to NoBlock; the stored details
        // are refreshed afterwards through ReloadOutfitterBooking.
        var request = new OutfitterCommands.UpdateBookingEventRequest
        {
            BlockingType = blockTerritory ? CalendarLockType.BlockTerritory : CalendarLockType.NoBlock
        };

        await _webApiService.UpdateOutfitterBookingEvent(bookingId, request);
        return await ReloadOutfitterBooking(bookingId);
    }

    public async Task<OutfitterCommands.GetBookingDetailsResponse> ConfirmMoveOutfitterBooking(string bookingId)
    {
        var request = new OutfitterCommands.ConfirmBookingMovementRequest();
        await _webApiService.ConfirmMoveOutfitterBooking(bookingId, request);
        return await ReloadOutfitterBooking(bookingId);
    }

    public async Task<OutfitterCommands.GetBookingDetailsResponse> DeclineMoveOutfitterBooking(string bookingId, string reason)
    {
        var request = new OutfitterCommands.DeclineBookingMovementRequest()
        {
            Remarks = reason
        };

        await _webApiService.DeclineMoveOutfitterBooking(bookingId, request);
        return await ReloadOutfitterBooking(bookingId);
    }

    /// <summary>
    /// Books the hunt and publishes a HuntBookingEvent whether the booking succeeds or fails, so
    /// listeners see both outcomes.
    /// </summary>
    public async Task<CreateBookingResponse> BookHunt(HuntDetails huntDetails, GetHuntBookDetailsResponse bookingDetails, CreateBookingRequest bookingRequest)
    {
        try
        {
            // On success the event carries the new BookingId returned by the API.
            var booking = await _webApiService.BookHunt(bookingRequest);
            _messenger.Publish(new HuntBookingEvent(this, huntDetails, bookingDetails, booking.BookingId));
            return booking;
        }
        catch (Exception ex)
        {
            // Connection failures and cancellations are not logged as errors; every other
            // exception is logged with the hunt id, email and message.
            if (ex is not ConnectionException and not OperationCanceledException)
            {
                _logger.LogError(ex, $"Error on hunt booking. HuntId: {bookingRequest.HuntId}. Email: {bookingRequest.Email}, Error: {ex.Message}");
            }

            // On failure the event carries the exception, and the bare throw then rethrows it with
            // its original stack trace, so the caller still receives it.
            _messenger.Publish(new HuntBookingEvent(this, huntDetails, bookingDetails, ex));
            throw;
        }
    }

    //-----------------------------------------------------------------------------
    // Handlers

    private async Task ReloadBookings()
    {
        // Listeners get reloading true before any request is made and a matching reloading false
        // once it ends, whether the reload succeeds or fails.
        _isReloading = true;
        _messenger.Publish(new BookingsReloadEvent(this, reloading: true));

        try
        {
            // The hunter role is checked first, so a user holding both roles reloads hunter
            // bookings only; a user with neither role makes no request and still receives the
            // false event.
            if (_accountService.CurrentUserRoles.ContainsHunterRole())
            {
                // Loads the first page of 20 and stores it; the returned response is not used
                // here.
                await GetHunterBookings(DataReadMode.Remote, 0, 20);
            }
            else if (_accountService.CurrentUserRoles.ContainsOutfitterRole())
            {
                await GetOutfitterBookings(DataReadMode.Remote, 0, 20);
            }

            _isReloading = false;
            _messenger.Publish(new BookingsReloadEvent(this, reloading: false));
        }
        catch (Exception ex)
        {
            // SelrerixException is logged at Debug level and any other exception at Warning; in
            // both cases it is passed to listeners on the reload event and not rethrown.
            if (ex is SelrerixException)
            {
                _logger.LogDebug(ex, $"Bookings reload error");
            }
            else
            {
                _logger.LogWarning(ex, $"Bookings reload error");
            }

            _isReloading = false;
            _messenger.Publish(new BookingsReloadEvent(this, reloading: false, ex));
        }
        finally
        {
            _isReloading = false;
        }
    }

    /// <summary>
    /// Used after every hunter write action: it fetches fresh details in the current currency,
    /// which also refreshes storage, then publishes BookingUpdatedEvent with the result.
    /// </summary>
    private async Task<HunterCommands.GetBookingDetailsResponse?> ReloadHunterBooking(string bookingId, string? key = null)
    {
        var booking = await GetHunterBookingDetails(DataReadMode.Remote, bookingId, _currencyService.CurrentCurrency, key);
        _messenger.Publish(new BookingUpdatedEvent(this, booking));
        return booking;
    }

    /// <summary>
    /// Used after every outfitter write action; it fetches the details remotely, which also
    /// refreshes storage, and publishes BookingUpdatedEvent.
    /// </summary>
    private async Task<OutfitterCommands.GetBookingDetailsResponse?> ReloadOutfitterBooking(string bookingId, string? key = null)
    {
        var booking = await GetOutfitterBookingDetails(DataReadMode.Remote, bookingId);
        _messenger.Publish(new BookingUpdatedEvent(this, booking));
        return booking;
    }

    private bool ShouldReloadData(DataReadMode readMode)
    {
        // Every read mode other than Remote and ForceRemote is served from local storage.
        return readMode == DataReadMode.Remote || readMode == DataReadMode.ForceRemote;
    }

    private async Task HandleBookingUpdateReceived(string bookingId)
    {
        // Users with the outfitter role get outfitter details; anyone else is treated as a hunter
        // and fetched in the current currency without a key.
        if (_accountService.CurrentUserRoles.ContainsOutfitterRole())
        {
            var booking = await GetOutfitterBookingDetails(DataReadMode.Remote, bookingId);
            // The update event is published only when details came back.
            if (booking != null)
            {
                _messenger.Publish(new BookingUpdatedEvent(this, booking));
            }
        }
        else
        {
            var booking = await GetHunterBookingDetails(DataReadMode.Remote, bookingId, _currencyService.CurrentCurrency, key: null);
            if (booking != null)
            {
                _messenger.Publish(new BookingUpdatedEvent(this, booking));
            }
        }
    }

    //-----------------------------------------------------------------------------
    // Database methods

    private async Task<IEnumerable<HunterCommands.GetBookingsResponse.Item>?> GetHunterBookingsFromStorage()
    {
        // Units whose Booking is null are skipped; if All returns null, the null-conditional chain
        // makes this method return null.
        var bookingUnits = await _databaseService.HunterBookings.All();

        var bookings = bookingUnits?
            .Where(x => x.Booking != null)
            .Select(x => x.ToBookingModel());

        return bookings;
    }

    private async Task<HunterCommands.GetBookingDetailsResponse?> GetHunterBookingDetailsFromStorage(string bookingId)
    {
        // Finds the stored unit by its booking id; when Find yields null, the null-conditional
        // call returns null without converting anything.
        var bookingUnit = await _databaseService.HunterBookings.Find(x => x.BookingId == bookingId);
        var booking = bookingUnit?.ToBookingDetailsModel();
        return booking;
    }

    private async Task<IEnumerable<OutfitterCommands.GetBookingsResponse.Item>?> GetOutfitterBookingsFromStorage(
        int pageIndex, int pageSize, IList<BookingState>? states = null)
    {
        var bookingUnits = await _databaseService.OutfitterBookings.All();

        // Units without a Booking are skipped before paging; with pageIndex 2 and pageSize 20, the
        // first 40 remaining units are skipped and the next 20 are taken.
        var bookings = bookingUnits
            .Where(x => x.Booking != null)
            .Skip(pageIndex * pageSize).Take(pageSize)
            .Select(x => x.ToBookingModel());

        if (bookings != null && states != null)
        {
            bookings = bookings.Where(x => states.Contains(x.BookingState));
        }

        return bookings;
    }

    private async Task<OutfitterCommands.GetBookingDetailsResponse?> GetOutfitterBookingDetailsFromStorage(string bookingId)
    {
        var bookingUnit = await _databaseService.OutfitterBookings.Find(x => x.BookingId == bookingId);
        var booking = bookingUnit?.ToBookingDetailsModel();
        return booking;
    }

    private async Task UpdateHunterBookingsInStorage(IEnumerable<HunterCommands.GetBookingsResponse.Item> bookings)
    {
        // An empty page from the API clears the hunter table instead of replacing it.
        if (bookings.IsEmpty())
        {
            await _databaseService.HunterBookings.DeleteAll();
            return;
        }

        // Every item in the page yields exactly one unit in this list, so ReplaceAll leaves the
        // table holding just this page.
        var newBookingUnits = new List<HunterBookingUnit>();
        foreach (var booking in bookings)
        {
            var newBookingUnit = booking.ToUnit();
            // One awaited lookup per item, matching the stored BookingId against the API's
            // PublicId; a page of 20 items makes 20 Find calls.
            var existingBookingUnit = await _databaseService.HunterBookings.Find(x => x.BookingId == booking.PublicId);
            if (existingBookingUnit == null)
            {
                newBookingUnits.Add(newBookingUnit);
            }
            else
            {
                // The existing unit is reused, but its Id is reset to default and its BookingId
                // and Booking are overwritten, so it goes into ReplaceAll in the same shape as a
                // newly built unit.
                existingBookingUnit.Id = default;
                existingBookingUnit.BookingId = newBookingUnit.BookingId;
                existingBookingUnit.Booking = newBookingUnit.Booking;
                newBookingUnits.Add(existingBookingUnit);
            }
        }

        // ReplaceAll receives the complete rebuilt list; stored bookings that are missing from
        // this page are not kept in it.
        await _databaseService.HunterBookings.ReplaceAll(newBookingUnits);
    }

    private async Task UpdateHunterBookingDetailsInStorage(HunterCommands.GetBookingDetailsResponse? bookingDetails)
    {
        // Null details mean there is nothing to store, so the method returns without touching the
        // table.
        if (bookingDetails == null)
        {
            return;
        }

        // Converts the details first and then looks up any existing row by PublicId to choose
        // between Update and Insert.
        var newBookingUnit = bookingDetails.ToUnit();
        var existingBookingUnit = await _databaseService.HunterBookings.Find(x => x.BookingId == bookingDetails.PublicId);
        if (existingBookingUnit != null)
        {
            // The new unit takes the existing row's Id, BookingId and Booking, so Update targets
            // that row and no duplicate is inserted for the same booking.
            newBookingUnit.Id = existingBookingUnit.Id;
            newBookingUnit.BookingId = existingBookingUnit.BookingId;
            newBookingUnit.Booking = existingBookingUnit.Booking;
            await _databaseService.HunterBookings.Update(newBookingUnit);
        }
        else
        {
            await _databaseService.HunterBookings.Insert(newBookingUnit);
        }
    }

    private async Task UpdateOutfitterBookingsInStorage(IEnumerable<OutfitterCommands.GetBookingsResponse.Item>? bookings)
    {
        // An empty page empties the outfitter table, just as an empty hunter page does.
        if (bookings.IsEmpty())
        {
            await _databaseService.OutfitterBookings.DeleteAll();
            return;
        }

        var newBookingUnits = new List<OutfitterBookingUnit>();
        foreach (var booking in bookings)
        {
            var newBookingUnit = booking.ToUnit();
            // Each item is looked up by its PublicId; existing units are reused with their Id
            // reset and their contents replaced, as in the hunter version.
            var existingBookingUnit = await _databaseService.OutfitterBookings.Find(x => x.BookingId == booking.PublicId);
            if (existingBookingUnit == null)
            {
                newBookingUnits.Add(newBookingUnit);
            }
            else
            {
                existingBookingUnit.Id = default;
                existingBookingUnit.BookingId = newBookingUnit.BookingId;
                existingBookingUnit.Booking = newBookingUnit.Booking;
                newBookingUnits.Add(existingBookingUnit);
            }
        }

        // The outfitter table ends up holding the units built from this page.
        await _databaseService.OutfitterBookings.ReplaceAll(newBookingUnits);
    }

    private async Task UpdateOutfitterBookingDetailsInStorage(OutfitterCommands.GetBookingDetailsResponse? bookingDetails)
    {
        // Returns without a database call when no details were fetched.
        if (bookingDetails == null)
        {
            return;
        }

        var newBookingUnit = bookingDetails.ToUnit();
        var existingBookingUnit = await _databaseService.OutfitterBookings.Find(x => x.BookingId == bookingDetails.PublicId);
        if (existingBookingUnit != null)
        {
            // Copying the stored Id makes Update target the existing row rather than adding a
            // second row for the same booking.
            newBookingUnit.Id = existingBookingUnit.Id;
            newBookingUnit.Booking = existingBookingUnit.Booking;
            await _databaseService.OutfitterBookings.Update(newBookingUnit);
        }
        else
        {
            await _databaseService.OutfitterBookings.Insert(newBookingUnit);
        }
    }

    /// <summary>
    /// Runs on logout and removes every cached hunter and outfitter booking, hunter table first.
    /// </summary>
    private async Task ClearStorage()
    {
        await _databaseService.HunterBookings.DeleteAll();
        await _databaseService.OutfitterBookings.DeleteAll();
    }

    //-----------------------------------------------------------------------------
    // Push notifications

    private void PushNotificationReceived(PushNotification notification)
    {
        // Only notifications in the Booking group are handled; every other group is ignored.
        if (notification.Group == PushNotificationGroup.Booking)
        {
            // A notification whose payload yields no booking is dropped without further action.
            var booking = notification.GetBookingPayload();
            if (booking != null)
            {
                // The fetch is started without awaiting it; HandleException is attached to the
                // returned task so its failures are dealt with there instead of going unobserved
                // by this handler.
                HandleBookingUpdateReceived(booking.BookingId)
                    .HandleException();
            }
        }
    }
}
