/*
 * Root page view model that picks the tab set from the signed-in user's role, exposes user roles
 * and badge counts as bindable properties, and turns push notifications and messenger events into
 * navigation. The constructor wraps private handlers in commands and then subscribes to seven
 * messenger events on the main thread. Each event handler only executes one of those commands, so
 * view-triggered and event-triggered actions share one path. Initialize starts the version check
 * and seeds roles and badges, ViewAppeared offers login and theme prompts, and a finishing
 * ViewDestroy disposes the subscriptions. Most prompts and pages are deferred by 100–300 ms
 * through Timer.SheduleAction.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Selrerix.EnumHelpers;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Finance;
using Selrerix.Hunt.Commands.MobileApp;
using Selrerix.Hunt.Commands.Subscriptions.Hunter;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Infrastructure;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.ViewModels.BookingsHunterViewModels;
using Selrerix.Hunt.ViewModels.BookingsOutfitterViewModels;
using Selrerix.Hunt.ViewModels.CalendarViewModels;
using Selrerix.Hunt.ViewModels.ChatLeadsReportViewModels;
using Selrerix.Hunt.ViewModels.ChatViewModels;
using Selrerix.Hunt.ViewModels.FeedbackViewModels;
using Selrerix.Hunt.ViewModels.HomeViewModels;
using Selrerix.Hunt.ViewModels.HuntSearchViewModels;
using Selrerix.Hunt.ViewModels.ProfileViewModels;
using Selrerix.Hunt.ViewModels.UpdateAppViewModels;
using Selrerix.Mobile.Infrastructure;
using Timer = Selrerix.Mobile.Infrastructure.Timer;
using Selrerix.Mobile.ViewModels;
using Microsoft.Extensions.Logging;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Selrerix.Hunt.Domain.PushNotifications;
using Selrerix.Hunt.Models;
using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.ViewModels.MainViewModels
{
    public class MainViewModel : PageViewModel
    {
        private readonly IChatService _chatService;
        private readonly IBookingsService _bookingsService;
        private readonly ISubscriptionsService _subscriptionsService;
        private readonly ISettingsService _settingsService;
        private readonly IBiometricsService _biometricService;
        private readonly INotificationService _notificationService;
        private readonly IAppThemeService _appThemeService;
        private readonly IAppVersionService _appVersionService;
        private readonly IAppBadgesService _appBadgesService;
        
        /// <summary>
        /// Kept in fields so each messenger subscription stays alive as long as this view model
        /// does and can be disposed in ViewDestroy to stop delivery.
        /// </summary>
        private readonly MvxSubscriptionToken _userLoginEventToken;
        private readonly MvxSubscriptionToken _userLogoutEventToken;
        private readonly MvxSubscriptionToken _appBadgesChangedEventToken;
        private readonly MvxSubscriptionToken _pushNotificationOpenEventToken;
        private readonly MvxSubscriptionToken _feedbackRequestEventToken;
        private readonly MvxSubscriptionToken _feedbackAnsweredEventToken;
        private readonly MvxSubscriptionToken _paymentTransactionProcessedEventToken;
        
        /// <summary>
        /// Tab set last sent in a SwitchTabsPresentationHint; null until UpdateTabs first runs,
        /// then always one of HunterTabs or OutfitterTabs.
        /// </summary>
        private Type[] _currentTabs;
        
        /// <summary>
        /// Null whenever nobody is logged in, otherwise the account's current roles; SetProperty
        /// raises change notification only when the reference changes.
        /// </summary>
        private string[] _userRoles;
        public string[] UserRoles
        {
            get => _userRoles;
            private set => SetProperty(ref _userRoles, value);
        }
            
        /// <summary>
        /// Mirrors _appBadgesService.Badges; refreshed on Initialize and on every
        /// AppBadgesChangedEvent, never computed here.
        /// </summary>
        private AppBadgesInfo _appBadges;
        public AppBadgesInfo AppBadges
        {
            get => _appBadges;
            private set => SetProperty(ref _appBadges, value);
        }
        
        /// <summary>
        /// True from the moment a feedback page is scheduled until its navigation finishes or
        /// throws, so repeated feedback requests while one is pending are dropped.
        /// </summary>
        private bool _feedbackRequested;

        public MainViewModel(IChatService chatService, IBookingsService bookingsService, ISubscriptionsService subscriptionsService, ISettingsService settingsService, IBiometricsService biometricService, INotificationService notificationService, IAppThemeService appThemeService, IAppVersionService appVersionService, IAppBadgesService appBadgesService)
        {
            _chatService = chatService;
            _bookingsService = bookingsService;
            _subscriptionsService = subscriptionsService;
            _settingsService = settingsService;
            _biometricService = biometricService;
            _notificationService = notificationService;
            _appThemeService = appThemeService;
            _appVersionService = appVersionService;
            _appBadgesService = appBadgesService;

            // Commands must exist before the subscriptions below, because every messenger handler
            // runs one of these command properties.
            UpdateTabsCommand = CreateAsyncCommand(UpdateTabs);
            UpdateUserRolesCommand = CreateCommand(UpdateUserRoles);
            UpdateAppBadgesCommand = CreateCommand(UpdateAppBadges);
            ProcessNotificationCommand = CreateCommand<PushNotification>(ProcessNotification);
            OpenNotificationCommand = CreateAsyncCommand<PushNotification>(OpenNotification);
            AskEnableBiometricsCommand = CreateCommand<LoggedInEvent>(AskEnableBiometrics);
            ShowLoginCommand = CreateCommand(ShowLogin);
            ShowFeedbackCommand = CreateCommand(ShowFeedback);
            ShowUpdateAppCommand = CreateCommand(ShowUpdateApp);
            ShowAppThemeDialogCommand = CreateCommand(ShowAppThemeDialog);
            HandleFeedbackAnswerCommand = CreateCommand<FeedbackAnswer>(HandleFeedbackAnswer);

            // Main-thread delivery lets the handlers update bound properties and start navigation
            // without switching threads.
            _userLoginEventToken = Messenger.SubscribeOnMainThread<LoggedInEvent>(OnUserLoggedIn);
            _userLogoutEventToken = Messenger.SubscribeOnMainThread<LoggedOutEvent>(OnUserLoggedOut);
            _appBadgesChangedEventToken = Messenger.SubscribeOnMainThread<AppBadgesChangedEvent>(OnAppBadgesChanged);
            _pushNotificationOpenEventToken = Messenger.SubscribeOnMainThread<PushNotificationOpenEvent>(OnPushNotificationOpen);
            _feedbackRequestEventToken = Messenger.SubscribeOnMainThread<FeedbackRequestEvent>(OnFeedbackRequest);
            _feedbackAnsweredEventToken = Messenger.SubscribeOnMainThread<FeedbackAnsweredEvent>(OnFeedbackAnswered);
            _paymentTransactionProcessedEventToken = Messenger.SubscribeOnMainThread<PaymentTransactionProcessedEvent>(OnPaymentTransactionProcessed);
        }

        #region Types
        
        /// <summary>
        /// Both tab sets put Home first, Chats third and Profile last; hunters get search and
        /// hunter bookings, outfitters get the calendar and outfitter bookings.
        /// </summary>
        private readonly Type[] HunterTabs = {
            typeof(HomeViewModel),
            typeof(SearchHuntsViewModel),
            typeof(ChatsListViewModel),
            typeof(HunterBookingsViewModel),
            typeof(ProfileViewModel),
        };

        private readonly Type[] OutfitterTabs = {
            typeof(HomeViewModel),
            typeof(CalendarViewModel),
            typeof(ChatsListViewModel),
            typeof(OutfitterBookingsViewModel),
            typeof(ProfileViewModel),
        };

        #endregion

        #region Basic

        /// <summary>
        /// The version check goes through ExceptionGuardedCall and its result is not awaited, so
        /// roles and badges are set without waiting for the network check.
        /// </summary>
        public override Task Initialize()
        {
            ExceptionGuardedCall(CheckAppVersion);
            UpdateUserRoles();
            UpdateAppBadges();
            return base.Initialize();
        }
        
        /// <summary>
        /// IsUnsupported is tested first, so if both flags were set the blocking update page wins
        /// over the softer NotifyAboutNeededUpdate notice; an up-to-date version does nothing.
        /// </summary>
        private async Task CheckAppVersion()
        {
            var versionState = await _appVersionService.CheckAppVerion();

            if (versionState.IsUnsupported)
            {
                ShowUpdateAppCommand.Execute();
            }
            
            else if (versionState.IsOutdated)
            {
                NotifyAboutNeededUpdate(true);
            }
        }

        /// <summary>
        /// Both commands carry their own guards (login only when logged out and not asked within 24
        /// hours, theme only when available and uninitialized), so running them on every appearance
        /// shows each prompt only when its guard passes.
        /// </summary>
        public override void ViewAppeared()
        {
            base.ViewAppeared();
            
            ShowLoginCommand.Execute();
            ShowAppThemeDialogCommand.Execute();
        }

        /// <summary>
        /// When the view is not finishing, the subscriptions are kept so the same instance keeps
        /// receiving login, badge, notification and payment events.
        /// </summary>
        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
            if (!viewFinishing)
                return;
            _userLoginEventToken?.Dispose();
            _userLogoutEventToken?.Dispose();
            _appBadgesChangedEventToken?.Dispose();
            _pushNotificationOpenEventToken?.Dispose();
            _feedbackRequestEventToken?.Dispose();
            _feedbackAnsweredEventToken?.Dispose();
            _paymentTransactionProcessedEventToken?.Dispose();
        }

        #endregion

        #region UpdateTabsCommand

        public IMvxAsyncCommand UpdateTabsCommand { get; private set; }
        
        /// <summary>
        /// Outfitter tabs need both a login and an outfitter role; e.g. a logged-in user with only
        /// the hunter role, or any logged-out user, gets HunterTabs.
        /// </summary>
        private async Task UpdateTabs()
        {
            _currentTabs = AuthenticationService.IsLoggedIn && AccountService.CurrentUserRoles.ContainsOutfitterRole() 
                ? OutfitterTabs 
                : HunterTabs;
            
            // Awaited so the command stays busy until the presentation change completes.
            await NavigationService.ChangePresentation(new SwitchTabsPresentationHint(_currentTabs));
        }

        #endregion

        #region UpdateUserRolesCommand
        
        public IMvxCommand UpdateUserRolesCommand { get; private set; }

        private void UpdateUserRoles()
        {
            UserRoles = AuthenticationService.IsLoggedIn ? AccountService.CurrentUserRoles : null;
        }

        #endregion

        #region AppBadges
        
        public IMvxCommand UpdateAppBadgesCommand { get; private set; }

        private void UpdateAppBadges()
        {
            AppBadges = _appBadgesService.Badges;
        }
            
        #endregion

        #region ProcessNotification

        /// <summary>
        /// Passes the raw notification to the notification service; the navigation itself happens
        /// in OpenNotification, reached through PushNotificationOpenEvent.
        /// </summary>
        public IMvxCommand<PushNotification> ProcessNotificationCommand { get; private set; }
        
        private void ProcessNotification(PushNotification notification)
        {
            _notificationService.OpenNotification(notification);
        }

        #endregion

        #region OpenNotificationCommand
        
        public IMvxAsyncCommand<PushNotification> OpenNotificationCommand { get; private set; }

        /// <summary>
        /// Dispatches on notification.Group, and every navigating branch uses
        /// PushNotificationPresentation; a group not listed here is ignored.
        /// </summary>
        private async Task OpenNotification(PushNotification notification)
        {
            if (notification.Group == PushNotificationGroup.Chat)
            {
                // Chat notifications are ignored when logged out, when the payload is missing, or
                // when that chat is already open in the chat service.
                if (!AuthenticationService.IsLoggedIn) return;
                
                var payload = notification.GetChatPayload();
                if (payload == null || payload.ChatId == _chatService.CurrentChat?.Id) return;

                var request = new ChatDetailsViewRequest(Chat.ChatForId(payload.ChatId), false);
                await NavigationService.Navigate<ChatDetailsViewModel, ChatDetailsViewRequest>(request, PresentationHelper.PushNotificationPresentation);
            }
            
            else if (notification.Group == PushNotificationGroup.Booking)
            {
                var payload = notification.GetBookingPayload();
                // Skips when the notified booking is the one currently shown, avoiding a second
                // copy of the same details page.
                if (payload == null || payload.BookingId == _bookingsService.CurrentBookingId) return;
                
                // The outfitter role is checked before the hunter role, so a user holding both
                // opens outfitter booking details; a user with neither role gets no navigation.
                if (AccountService.CurrentUserRoles.ContainsOutfitterRole())
                {
                    var request = new OutfitterBookingDetailsViewRequest {BookingId = payload.BookingId};
                    await NavigationService.Navigate<OutfitterBookingDetailsViewModel, OutfitterBookingDetailsViewRequest>(request, PresentationHelper.PushNotificationPresentation);
                }

                else if (AccountService.CurrentUserRoles.ContainsHunterRole())
                {
                    var request = new HunterBookingDetailsViewRequest {BookingId = payload.BookingId};
                    await NavigationService.Navigate<HunterBookingDetailsViewModel, HunterBookingDetailsViewRequest>(request, PresentationHelper.PushNotificationPresentation);
                }
            }
      
            else if (notification.Group == PushNotificationGroup.Calendar)
            {
                // Only selects the calendar tab, which exists only in OutfitterTabs, hence the
                // outfitter-role check.
                if (AccountService.CurrentUserRoles.ContainsOutfitterRole())
                {
                    await NavigationService.ChangePresentation(new SelectTabPresentationHint(typeof(CalendarViewModel)));
                }
            }
            
            else if (notification.Group == PushNotificationGroup.Subscription)
            {
                var payload = notification.GetSubscriptionPayload();
                if (payload == null) return;
                
                // Saved-search subscriptions are only followed for users with the hunter role.
                if (!AccountService.CurrentUserRoles.ContainsHunterRole()) return;
                
                // Filled inside the LongOperationCall closure, which shows a "Please wait..."
                // message while the subscription is fetched by its id.
                GetSubscriptionResponse subscription = null;
                await LongOperationCall(async () => {
                    subscription = await _subscriptionsService.GetSubscription(payload.SubscriptionId);
                }, "Please wait...");

                // The saved search filter is reused with the current currency and NewHuntsOnly
                // set, so the results page lists only hunts new to that subscription, sorted by
                // relevance.
                var filter = subscription.SearchFilter.ConvertToHuntsSearchFilter();
                filter.Currency = CurrencyService.CurrentCurrency;
                filter.NewHuntsOnly = true;
                    
                var huntsViewRequest = new SearchHuntsViewRequest {
                    Filter = filter,
                    Currency = CurrencyService.CurrentCurrency,
                    SortCategory = Domain.Hunts.SortCategory.Relevance
                };
                    
                await NavigationService.Navigate<SearchHuntsViewModel, SearchHuntsViewRequest>(huntsViewRequest, PresentationHelper.PushNotificationPresentation);
            }
            
            else if (notification.Group == PushNotificationGroup.CLR)
            {
                var payload = notification.GetChatLeadsPayload();
                if (payload == null) return;
                
                // Chat-leads reports open only for outfitters, keyed by the notification id from
                // the payload.
                if (!AccountService.CurrentUserRoles.ContainsOutfitterRole()) return;
                
                var chatLeadsReportViewRequest = new ChatLeadsReportViewRequest {  
                    ChatLeadsNotificationId = payload.ChatLeadsNotificationId,
                };

                await NavigationService.Navigate<ChatLeadsReportViewModel, ChatLeadsReportViewRequest>(chatLeadsReportViewRequest, PresentationHelper.PushNotificationPresentation);
            }
        }
        
        #endregion
        
        #region AskEnableBiometricsCommand

        public IMvxCommand<LoggedInEvent> AskEnableBiometricsCommand { get; private set; }

        /// <summary>
        /// Only email-and-password logins can enable biometrics: a social-platform login or an
        /// empty password returns early, since EnableBiometrics is given the email and password
        /// from the login event.
        /// </summary>
        private void AskEnableBiometrics(LoggedInEvent logInEvent)
        {
            if (logInEvent.SocialPlatform.HasValue || logInEvent.Password.IsEmpty()) return;
            
            // Runs 200 ms after login and asks only if the device supports biometrics and the user
            // has no saved choice yet (UseBiometricsAuth is null); declining calls
            // DisableBiometrics.
            async void DoAskEnable()
            {
                if (_biometricService.Available && !_settingsService.UseBiometricsAuth.HasValue)
                {
                    var enable = await UserInteraction.ShowContinue(_biometricService.BiometricName,
                        $"Do you want to use {_biometricService.BiometricName} to authenticate with TorroTix?",
                        "Use", "Decline");

                    if (enable)
                    {
                        try
                        {
                            // A false result and a thrown exception show different error messages;
                            // neither is rethrown.
                            var authenticated = await AuthenticationService.EnableBiometrics(logInEvent.Email, logInEvent.Password);
                            if (!authenticated) UserInteraction.ShowError("Enable biometric authentication failed");
                        }
                        catch (Exception)
                        {
                            UserInteraction.ShowError("Failed to authenticate biometric");
                        }
                    }
                    else
                    {
                        AuthenticationService.DisableBiometrics();
                    }
                }
            }
            
            Timer.SheduleAction(DoAskEnable, 200);
        }

        #endregion
        
        #region ShowLoginCommand

        public IMvxCommand ShowLoginCommand { get; private set; }

        private void ShowLogin()
        {
            // Logged-in users are never prompted; otherwise the prompt repeats at most once per 24
            // hours.
            if (AuthenticationService.IsLoggedIn) return;
            
            var lastRequest = _settingsService.LastLoginRequestDate;
            var now = DateTime.Now;
            var repeatWhenHoursLeft = 24;

            // Strictly more than 24 hours: last asked at 08:00, now 09:00 the next day gives 25
            // hours and shows; exactly 24 hours does not.
            var canShow = !lastRequest.HasValue
                          || (now - lastRequest.Value).TotalHours > repeatWhenHoursLeft;

            if (canShow)
            {
                // The date is stored before the prompt is scheduled, so the throttle applies even
                // if authentication is cancelled or fails.
                _settingsService.LastLoginRequestDate = now;
                
                Timer.SheduleAction(() => ExceptionGuardedCall(EnsureUserAuthenticated), 200);
            }
        }

        #endregion
        
        #region ShowFeedbackCommand

        public IMvxCommand ShowFeedbackCommand { get; private set; }
        
        private void ShowFeedback()
        {
            // The flag is cleared in the finally block below, so a failed navigation still allows
            // later requests.
            if (_feedbackRequested) return;
            _feedbackRequested = true;
            
            async void DoShowFeedback()
            {
                try
                {
                    // Null is passed as the navigation parameter; failures are logged as warnings,
                    // not shown.
                    await NavigationService.Navigate<FeedbackViewModel>(null);
                }
                catch (Exception ex)
                {
                    Logger.LogWarning("Error during show feedback page", ex);
                }
                finally
                {
                    _feedbackRequested = false;
                }
            }
            
            Timer.SheduleAction(DoShowFeedback, 300);
        }
        
        #endregion
        
        #region ShowUpdateAppCommand

        public IMvxCommand ShowUpdateAppCommand { get; private set; }
        
        private void ShowUpdateApp()
        {
            // Opens the update page 100 ms later; navigation errors are logged as warnings and
            // otherwise swallowed.
            async void DoShowUpdateApp()
            {
                try
                {
                    await NavigationService.Navigate<UpdateAppViewModel>(null);
                }
                catch (Exception ex)
                {
                    Logger.LogWarning("Error during show feedback page", ex);
                }
            }
            
            Timer.SheduleAction(DoShowUpdateApp, 100);
        }
        
        #endregion

        #region HandleFeedbackAnswer

        public IMvxCommand<FeedbackAnswer> HandleFeedbackAnswerCommand { get; private set; }
        
        private void HandleFeedbackAnswer(FeedbackAnswer answer)
        {
            // Every answer other than Ignored sends the user to the store review page.
            if (answer != FeedbackAnswer.Ignored)
            {
                UserInteraction.OpenStoreReviewPage();
            }
        }

        #endregion

        #region ShowAppThemeDialogCommand

        public IMvxCommand ShowAppThemeDialogCommand { get; private set; }

        private void ShowAppThemeDialog()
        {
            // The chosen index picks from the theme enum values in their enumeration order; with
            // no selection the theme falls back to Light.
            async void DoShowNotificationsRationale()
            {
                var selectionItems = Enum<ApplicationThemeType>.GetValues(false).ToArray();
                
                var selectedIndex = await UserInteraction.ShowAppThemeDialog("Application theme", 
                    "We support dark appearance. Please choose what application theme you prefer. You can always change the preference on settings screen.",
                    "Always light mode", "Always dark mode", "Use system settings");
                
                _appThemeService.UpdateAppTheme(selectedIndex.HasValue ? selectionItems[selectedIndex.Value] : ApplicationThemeType.Light);
            }
            
            // Shown only while the theme service is available and not yet initialized, so after
            // UpdateAppTheme the dialog is expected not to appear again.
            if (_appThemeService.Available && !_appThemeService.Initialized)
                Timer.SheduleAction(DoShowNotificationsRationale, 200);
        }
        
        #endregion
        
        #region Messages

        /// <summary>
        /// Tabs and roles are refreshed before the biometrics prompt, which needs the credentials
        /// carried by the event.
        /// </summary>
        private void OnUserLoggedIn(LoggedInEvent e)
        {
            UpdateTabsCommand.Execute();
            UpdateUserRolesCommand.Execute();
            AskEnableBiometricsCommand.Execute(e);
        }

        /// <summary>
        /// After logout UpdateTabs falls back to HunterTabs and UserRoles becomes null; no
        /// biometrics step runs.
        /// </summary>
        private void OnUserLoggedOut(LoggedOutEvent e)
        {
            UpdateTabsCommand.Execute();
            UpdateUserRolesCommand.Execute();
        }

        private void OnAppBadgesChanged(AppBadgesChangedEvent e)
        {
            UpdateAppBadgesCommand.Execute();
        }

        private void OnPushNotificationOpen(PushNotificationOpenEvent e)
        {
            // Unwraps the notification from the event and runs the async command, which does the
            // per-group navigation.
            OpenNotificationCommand.Execute(e.Notification);
        }
        
        private void OnFeedbackRequest(FeedbackRequestEvent e)
        {
            ShowFeedbackCommand.Execute();
        }
        
        private void OnFeedbackAnswered(FeedbackAnsweredEvent e)
        {
            HandleFeedbackAnswerCommand.Execute(e.Answer);
        }
        
        private void OnPaymentTransactionProcessed(PaymentTransactionProcessedEvent e)
        {
            // A notice is shown 300 ms later once the transaction is paid.
            if (e.State == TransactionState.Paid)
            {
                Timer.SheduleAction(() => ShowNotification("You transaction was successful", true), 300);    
            }
        }
        
        #endregion
    }
}
