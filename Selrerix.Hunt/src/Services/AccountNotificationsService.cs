/*
 * Keeps the user's notifications current by reloading them from the web API whenever the messenger
 * reports a login, logout, chat, booking or payment change. Each of the six handlers starts the
 * same reload without awaiting it and logs any failure at trace level. A reload stores the result
 * in the settings service before publishing it, so message subscribers and readers of the stored
 * value see the same response.
 */
using System;
using System.Threading.Tasks;
using Selrerix.Hunt.Commands.Notifications.User;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Mobile.Extensions;
using Microsoft.Extensions.Logging;
using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.Services;

public class AccountNotificationsService : IAccountNotificationsService
{
    private readonly IAuthenticationService _authenticationService;
    private readonly ISettingsService _settingsService;
    private readonly IWebApiService _webApiService;
    private readonly IMvxMessenger _messenger;
    private readonly ILogger _logger;
    /// <summary>
    /// Kept in fields for the service's lifetime because MvvmCross messenger subscriptions stay
    /// active only while their token is referenced.
    /// </summary>
    private readonly MvxSubscriptionToken _loggedInEventToken;
    private readonly MvxSubscriptionToken _loggedOutEventToken;
    private readonly MvxSubscriptionToken _chatDataUpdatedEventToken;
    private readonly MvxSubscriptionToken _bookingUpdatedEventToken;
    private readonly MvxSubscriptionToken _chatLeadsUpdatedEventToken;
    private readonly MvxSubscriptionToken _paymentTransactionProcessedEventToken;

    public AccountNotificationsService(IAuthenticationService authenticationService, ISettingsService settingsService,
        IWebApiService webApiService, IMvxMessenger messenger, ILogger<AccountNotificationsService> logger)
    {
        _authenticationService = authenticationService;
        _settingsService = settingsService;
        _webApiService = webApiService;
        _messenger = messenger;
        _logger = logger;

        // Handlers run on thread-pool threads, so several reloads can be in flight at once, and
        // whichever finishes last decides the stored value.
        _loggedInEventToken = _messenger.SubscribeOnThreadPoolThread<LoggedInEvent>(OnUserLoggedIn);
        _loggedOutEventToken = _messenger.SubscribeOnThreadPoolThread<LoggedOutEvent>(OnUserLoggedOut);
        _chatLeadsUpdatedEventToken = _messenger.SubscribeOnThreadPoolThread<ChatLeadsUpdatedEvent>( OnChatLeadsUpdated );
        _chatDataUpdatedEventToken = _messenger.SubscribeOnThreadPoolThread<ChatDataUpdatedEvent>( OnChatDataUpdated );
        _bookingUpdatedEventToken = _messenger.SubscribeOnThreadPoolThread<BookingUpdatedEvent>( OnBookingUpdated );
        _paymentTransactionProcessedEventToken = _messenger.SubscribeOnThreadPoolThread<PaymentTransactionProcessedEvent>( OnPaymentTransactionProcessed );
    }

    /// <summary>
    /// Returns null when no user is logged in. If the API call throws, the exception propagates and
    /// neither the stored value nor the message is updated.
    /// </summary>
    public async Task<GetNotificationsResponse> ReloadNotifications()
    {
        var notifications = _authenticationService.IsLoggedIn
            ? await _webApiService.GetAccountNotifications(new GetNotificationsRequest())
            : null;

        // Storing null after logout clears the previous user's notifications.
        _settingsService.CurrentUserNotifications = notifications;
        _messenger.Publish(new UserNotificationsUpdatedEvent( this, notifications ) );
        return notifications;
    }

    private void OnUserLoggedIn( LoggedInEvent e )
    {
        // Not awaited, so the handler returns at once and HandleException receives any failure of
        // the reload.
        ReloadNotifications().HandleException( ex => _logger.LogTrace( ex, "Can't reload user notifications" ) );
    }

    private void OnUserLoggedOut( LoggedOutEvent e )
    {
        ReloadNotifications().HandleException( ex => _logger.LogTrace( ex, "Can't reload user notifications" ) );
    }

    private void OnChatLeadsUpdated( ChatLeadsUpdatedEvent e )
    {
        ReloadNotifications().HandleException( ex => _logger.LogTrace( ex, "Can't reload user notifications" ) );
    }

    private void OnChatDataUpdated( ChatDataUpdatedEvent e )
    {
        ReloadNotifications().HandleException( ex => _logger.LogTrace( ex, "Can't reload user notifications" ) );
    }

    private void OnBookingUpdated( BookingUpdatedEvent e )
    {
        ReloadNotifications().HandleException( ex => _logger.LogTrace( ex, "Can't reload user notifications" ) );
    }

    /// <summary>
    /// As in every handler here, the event's content is ignored and only its arrival triggers a
    /// full reload.
    /// </summary>
    private void OnPaymentTransactionProcessed( PaymentTransactionProcessedEvent e )
    {
        ReloadNotifications().HandleException( ex => _logger.LogTrace( ex, "Can't reload user notifications" ) );
    }
}
