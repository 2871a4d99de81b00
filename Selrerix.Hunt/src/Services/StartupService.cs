/*
 * Runs the app's startup work in separate steps that the caller invokes. InitializeServices awaits
 * the database upgrade and the authentication and account initialization in order. The other
 * methods switch analytics, local notifications and the app badge on or off from the current
 * state. StartServices reads the login state and the user's roles at call time to decide which
 * background refreshes to queue. Every refresh goes through one TaskQueue, and its failures are
 * logged, not thrown.
 */
using Selrerix.Hunt.Infrastructure;
using Selrerix.Mobile.Infrastructure;
using Selrerix.Mobile.Services;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;

namespace Selrerix.Hunt.Services
{
    public class StartupService : IStartupService
    {
        private readonly IAuthenticationService _authService;
        private readonly IAccountService _accountService;
        private readonly IAccountNotificationsService _accountNotificationsService;
        private readonly IAutoCompleteService _autoCompleteService;
        private readonly IChatService _chatsService;
        private readonly IBookingsService _bookingsService;
        private readonly IHuntsService _huntsService;
        private readonly IVouchersService _vouchersService;
        private readonly ISubscriptionsService _subscriptionsService;
        private readonly IFeedbackService _feedbackService;
        private readonly INotificationService _notificationsService;
        private readonly IAnalyticsService _analyticsService;
        private readonly IConfigurationService _configurationService;
        private readonly IDatabaseService _databaseService;
        private readonly IAppBadgesService _appBadgesService;
        private readonly ILogger _logger;

        /// <summary>
        /// One queue instance lives for the whole service and is shared by every ExecuteStartupTask
        /// call.
        /// </summary>
        private readonly TaskQueue _startupQueue;

        public StartupService(
            IAuthenticationService authService,
            IAccountService accountService,
            IAccountNotificationsService accountNotificationsService,
            IAutoCompleteService autoCompleteService,
            IChatService chatsService,
            IBookingsService bookingsService,
            IHuntsService huntsService,
            IVouchersService vouchersService,
            ISubscriptionsService subscriptionsService,
            IFeedbackService feedbackService,
            INotificationService notificationService,
            IAnalyticsService analyticsService,
            IConfigurationService configurationService,
            IDatabaseService databaseService,
            IAppBadgesService appBadgesService,
            ILogger<StartupService> logger)
        {
            _authService = authService;
            _accountService = accountService;
            _accountNotificationsService = accountNotificationsService;
            _autoCompleteService = autoCompleteService;
            _chatsService = chatsService;
            _bookingsService = bookingsService;
            _huntsService = huntsService;
            _vouchersService = vouchersService;
            _subscriptionsService = subscriptionsService;
            _feedbackService = feedbackService;
            _notificationsService = notificationService;
            _analyticsService = analyticsService;
            _configurationService = configurationService;
            _databaseService = databaseService;
            _appBadgesService = appBadgesService;
            _logger = logger;

            _startupQueue = new TaskQueue();
        }

        /// <summary>
        /// The steps run strictly one after another: the synchronous database upgrade finishes
        /// before authentication initializes, and account initialization starts only after
        /// authentication is done. An exception from any step reaches the caller and skips the
        /// steps after it.
        /// </summary>
        public async Task InitializeServices()
        {
            _logger.LogTrace("Startup: Initialize services");

            _databaseService.UpgradeDatabaseIfNeeded();
            await _authService.Initialize();
            await _accountService.Initialize();
        }

        public void StartAnalytics()
        {
            _logger.LogTrace("Startup: Starting analytics");

            // Only the Prod environment enables analytics. Every other environment disables it
            // explicitly rather than leaving whatever state it had before.
            if (_configurationService.CurrentEnvironment == AppEnvironment.Prod)
                _analyticsService.Enable();
            else
                _analyticsService.Disable();
        }

        public void StartNotifications()
        {
            _logger.LogTrace("Startup: Starting notifications");

            // Local notifications are registered only for a logged-in user, and nothing is undone
            // for a logged-out one.
            if (_authService.IsLoggedIn)
                _notificationsService.RegisterLocal();
        }

        public void UpdateAppBadge()
        {
            _logger.LogTrace("Startup: Updating app badge");

            _appBadgesService.UpdateAppBadge();
        }

        /// <summary>
        /// The tasks returned by ExecuteStartupTask are not awaited, so this method returns once
        /// everything is queued. The two common tasks are queued for every user, even a logged-out
        /// one.
        /// </summary>
        public void StartServices()
        {
            // first execute common app services
            ExecuteStartupTask(() => _autoCompleteService.ReloadAutoCompleteData(), "Reload autocomplete");
            ExecuteStartupTask(() => _feedbackService.SyncFeedbackState(), "Sync user feedback state");

            if (_authService.IsLoggedIn)
            {
                ExecuteStartupTask(() => _accountService.ReloadCurrentUser(), "Reload user");
                ExecuteStartupTask(() => _accountNotificationsService.ReloadNotifications(), "Reload user notifications");
                ExecuteStartupTask(() => _chatsService.GetChats(DataReadMode.Cloud), "Reload chats");
            }

            // Hunter tasks need both a login and a hunter role. The && short-circuits, so
            // CurrentUserRoles is read only when the user is logged in.
            if (_authService.IsLoggedIn && _accountService.CurrentUserRoles.ContainsHunterRole())
            {
                ExecuteStartupTask(() => _huntsService.GetAndSyncFavoriteHunts(), "Sync favorite hunts");
                ExecuteStartupTask(() => _vouchersService.GetHunterVouchers(DataReadMode.Cloud), "Reload hunter vouchers");
                ExecuteStartupTask(() => _subscriptionsService.GetSubscriptions(DataReadMode.Cloud), "Reload hunter subscriptions");
            }
        }

        /// <summary>
        /// The generator is called inside the queued delegate, so the work starts when the queue
        /// runs it, not when it is enqueued. Because the call sits inside the try, an exception
        /// thrown while creating the task is caught too. Every exception is logged as a warning
        /// with the task name, so the queued delegate always completes normally.
        /// </summary>
        private Task ExecuteStartupTask(Func<Task> taskGenerator, string taskName)
        {
            return _startupQueue.Enqueue(async () =>
            {
                _logger.LogTrace($"Startup: {taskName}");

                try
                {
                    await taskGenerator().ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    _logger.LogWarning(ex, $"Startup: {taskName} failed");
                }
            });
        }
    }
}
