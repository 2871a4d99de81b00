/*
 * Decides when to ask the user for app feedback and keeps the answer in step with the server.
 * While a prompt may be due, it listens on the messenger for navigation, chat-message and booking
 * events. It counts hunt detail views, sent messages and a completed booking in the FeedbackInfo
 * held by the settings service, and publishes FeedbackRequestEvent when a threshold is met.
 * SaveAndSendFeedback stores the answer locally, resets the counters and posts the answer to the
 * web API. SyncFeedbackState loads the token both server calls use, so it has to run before
 * SaveAndSendFeedback can send a token.
 */
using System;
using System.Threading.Tasks;
using Selrerix.Hunt.Models;
using Selrerix.Mobile.Exceptions;
using MvvmCross.Plugin.Messenger;
using Microsoft.Extensions.Logging;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Api.Models.MobileApp;
using Selrerix.Hunt.Domain.MobileApp;
using Selrerix.Hunt.ViewModels.HuntDetailsViewModels;
using Selrerix.Hunt.ViewModels.ChatViewModels;
using Selrerix.Hunt.ViewModels.BookingsHunterViewModels;
using Selrerix.Mobile.Infrastructure;

namespace Selrerix.Hunt.Services
{
    public class FeedbackService : IFeedbackService
    {
        /// <summary>
        /// Loaded by InitilizeFeedbackToken; it stays null until that method has run.
        /// </summary>
        private string _feedbackToken;
        private MvxSubscriptionToken _navigationEventToken;
        private MvxSubscriptionToken _chatMessageSentEventToken;
        private MvxSubscriptionToken _huntBookingEventToken;

        private readonly IWebApiService _webApiService;
        private readonly ISettingsService _settingsService;
        private readonly ISecureStorageService _secureStorageService;
        private readonly IConfigurationService _configurationService;
        private readonly IMvxMessenger _messenger;
        private readonly ILogger _logger;

        private const string FeedbackTokenStorageKey = "FeedbackToken";
        /// <summary>
        /// Guards against subscribing twice; only UnsubscribeFromEvents clears it.
        /// </summary>
        private bool _subsribedToEvents = false;

        public FeedbackService(IWebApiService webApiService, ISettingsService settingsService, ISecureStorageService secureStorageService, IConfigurationService configurationService, IMvxMessenger messenger, ILogger<FeedbackService> logger)
        {
            _webApiService = webApiService;
            _settingsService = settingsService;
            _secureStorageService = secureStorageService;
            _configurationService = configurationService;
            _messenger = messenger;
            _logger = logger;

            // Counting starts at construction when the stored state already calls for it.
            SubscribeToEventsIfNeeded();
        }

        public async Task SyncFeedbackState()
        {
            await InitilizeFeedbackToken();

            var feedbackInfo = GetFeedbackInfo();

            var deviceType = ConvertPlatform(_configurationService.PlatformType);
            var review = await _webApiService.GetAppReview(deviceType, _feedbackToken);

            if (review == null)
            {
                // Feedback request was initiated and a response received, but there is no feedback in server db.
                // Could happend if local storage got cleared. Resending feedback.
                if (feedbackInfo.Answer.HasValue)
                {
                    await SaveAndSendFeedback(feedbackInfo.Answer.Value);
                }
            }
            else
            {
                // Workaround - local updates time are in outer app time representation, as opposed to the server side.
                if (feedbackInfo.Answer.HasValue && (feedbackInfo.RequestDate?.Date ?? default) > review.RequestDate.ToUniversalTime().Date)
                {
                    // The local answer is dated to a later day than the server's, so the local
                    // answer wins and is sent again. Example: a local date on the 5th against a
                    // server date on the 3rd resends, while two dates on the same day take the
                    // server side. A missing local date compares as DateTime's default and never
                    // wins.
                    await SaveAndSendFeedback(feedbackInfo.Answer.Value);
                }
                else
                {
                    // Sync in both sides
                    feedbackInfo.RequestDate = review.RequestDate.ToUniversalTime();
                    // Adopting the server decision maps any decision other than Liked or Disliked
                    // to Ignored.
                    feedbackInfo.Answer = ConvertDecision(review.Decision);

                    _settingsService.FeedbackInfo = feedbackInfo;
                }
            }

            // The answer and date may have just changed, so the subscriptions are rebuilt from
            // them.
            ToggleSubscribeToEvents();
        }

        /// <summary>
        /// Local state is saved and the subscriptions are dropped before the network call. A failed
        /// send therefore still leaves the answer, a request date of now and zeroed counters
        /// stored. Counting resumes only when a caller re-checks the subscriptions, as
        /// SyncFeedbackState does.
        /// </summary>
        public async Task SaveAndSendFeedback(FeedbackAnswer answer)
        {
            UnsubscribeFromEvents();

            var feedbackInfo = GetFeedbackInfo();
            feedbackInfo.Answer = answer;
            feedbackInfo.RequestDate = DateTime.UtcNow;
            feedbackInfo.BookingCompleted = false;
            feedbackInfo.HuntsViewsCount = 0;
            feedbackInfo.ChatMessagesSent = 0;

            _settingsService.FeedbackInfo = feedbackInfo;

            // ConvertPlatform throws for platforms other than Android and iOS; that throw happens
            // outside the try, after the local state has already been written.
            var deviceType = ConvertPlatform(_configurationService.PlatformType);
            var request = new SaveMobileAppReviewRequest()
            {
                Decision = ConvertAnswer(answer)
            };
            try
            {
                await _webApiService.SaveAppReview(deviceType, _feedbackToken, request);
            }
            catch (Exception ex) // Just to be sure
            {
                // Connection failures and cancellations are rethrown without logging; every
                // exception still reaches the caller.
                if (!(ex is ConnectionException) && !(ex is OperationCanceledException))
                    _logger.LogError(ex, "Feedback send error");
                throw;
            }
        }

        public void ForceShowFeedback()
        {
            // Publishes the prompt event directly, skipping the counter, timeout and answer
            // checks.
            _messenger.Publish(new FeedbackRequestEvent(this));
        }

        public void ResetFeedbackLocalState()
        {
            // Clears all counters, the answer and the date. Whether counting resumes then depends
            // on the subscribe rules applied to the fresh instance.
            _settingsService.FeedbackInfo = new FeedbackInfo();
            ToggleSubscribeToEvents();
        }

        private async Task InitilizeFeedbackToken()
        {
            // A missing or empty stored token is replaced by the device id and stored, so later
            // runs read back the same value.
            _feedbackToken = await _secureStorageService.Read(FeedbackTokenStorageKey);
            if (string.IsNullOrEmpty(_feedbackToken))
            {
                // Let's just always reuse DeviceId as FeedbacckToken. They for the same anyway.
                _feedbackToken = _configurationService.DeviceId;
                await _secureStorageService.Store(FeedbackTokenStorageKey, _feedbackToken);
            }
        }

        private void SubscribeToEventsIfNeeded()
        {
            if (_subsribedToEvents)
            {
                return;
            }

            var feedbackInfo = _settingsService.FeedbackInfo;
            // Counting is needed when nothing has been asked yet, when the last prompt was ignored
            // more than 7 whole days ago, or when a Liked or Disliked answer is more than 62 whole
            // days old. TimeSpan.Days counts only full days, so an ignore from 7 days and 23 hours
            // ago gives 7 and does not qualify. A stored date with a null answer matches none of
            // these and leaves counting off.
            bool needSubscribeToEvents = (feedbackInfo == null ||
                                          feedbackInfo.RequestDate == null ||
                                          (feedbackInfo.Answer == FeedbackAnswer.Ignored && DateTime.UtcNow.Subtract(feedbackInfo.RequestDate.Value).Days > 7) ||
                                          (feedbackInfo.Answer != null && feedbackInfo.Answer != FeedbackAnswer.Ignored && DateTime.UtcNow.Subtract(feedbackInfo.RequestDate.Value).Days > 62));

            if (needSubscribeToEvents)
            {
                _navigationEventToken = _messenger.Subscribe<NavigationEvent>(OnNavigationChanged);
                _chatMessageSentEventToken = _messenger.Subscribe<ChatMessageSentEvent>(OnChatMessageSent);
                _huntBookingEventToken = _messenger.Subscribe<HuntBookingEvent>(OnHuntBooking);
                _subsribedToEvents = true;
            }
        }

        private void UnsubscribeFromEvents()
        {
            // Possible null containers may occur if service wasn't fully initiallized yet
            _navigationEventToken?.Dispose();
            _chatMessageSentEventToken?.Dispose();
            _huntBookingEventToken?.Dispose();

            _navigationEventToken = null;
            _chatMessageSentEventToken = null;
            _huntBookingEventToken = null;

            // Clearing the flag lets the next SubscribeToEventsIfNeeded evaluate the rules again
            // instead of returning early.
            _subsribedToEvents = false;
        }

        private void ToggleSubscribeToEvents()
        {
            // Unsubscribing first resets the guard flag, so the following call re-evaluates the
            // stored state instead of keeping the old subscriptions.
            UnsubscribeFromEvents();
            SubscribeToEventsIfNeeded();
        }

        private FeedbackInfo GetFeedbackInfo()
        {
            // Callers change the returned instance and assign it back to the settings service. A
            // missing value becomes a fresh instance, so no caller sees null.
            var feedbackInfo = _settingsService.FeedbackInfo;
            if (feedbackInfo == null)
                feedbackInfo = new FeedbackInfo();
            return feedbackInfo;
        }

        private void OnNavigationChanged(NavigationEvent eventInfo)
        {
            // Opening a hunt details page only counts it. Closing that page, closing a chat or
            // opening booking details is where a prompt may be raised.
            if (eventInfo.ViewModel is HuntDetailsViewModel && eventInfo.NavigationType == NavigationEventType.Opened)
            {
                UpdateHuntDetailsNavigationInfo();
            }
            else if (eventInfo.ViewModel is HuntDetailsViewModel && eventInfo.NavigationType == NavigationEventType.Closed)
            {
                RiseFeedbackEventIfNeeded(FeedbackProcessReason.HuntsDetailsClosed);
            }
            else if (eventInfo.ViewModel is ChatDetailsViewModel && eventInfo.NavigationType == NavigationEventType.Closed)
            {
                RiseFeedbackEventIfNeeded(FeedbackProcessReason.ChatClosed);
            }
            else if (eventInfo.ViewModel is HunterBookingDetailsViewModel && eventInfo.NavigationType == NavigationEventType.Opened)
            {
                // The booking flag was set earlier by a successful HuntBookingEvent, so the prompt
                // comes when booking details open after that.
                RiseFeedbackEventIfNeeded(FeedbackProcessReason.BookingCompleted);
            }
        }

        private void OnChatMessageSent(ChatMessageSentEvent eventInfo)
        {
            UpdateChatMessagesInfo();
        }

        private void OnHuntBooking(HuntBookingEvent eventInfo)
        {
            // Only successful bookings set the flag; failed ones leave it unchanged.
            if (eventInfo.Success)
            {
                UpdateHuntBookingInfo();
            }
        }

        private void UpdateHuntDetailsNavigationInfo()
        {
            FeedbackInfo feedbackInfo = GetFeedbackInfo();
            feedbackInfo.HuntsViewsCount += 1;
            _settingsService.FeedbackInfo = feedbackInfo;
        }

        private void UpdateChatMessagesInfo()
        {
            FeedbackInfo feedbackInfo = GetFeedbackInfo();
            feedbackInfo.ChatMessagesSent += 1;
            _settingsService.FeedbackInfo = feedbackInfo;
        }

        private void UpdateHuntBookingInfo()
        {
            FeedbackInfo feedbackInfo = GetFeedbackInfo();
            feedbackInfo.BookingCompleted = true;
            _settingsService.FeedbackInfo = feedbackInfo;
        }

        private void RiseFeedbackEventIfNeeded(FeedbackProcessReason reason)
        {
            FeedbackInfo feedbackInfo = GetFeedbackInfo();
            // All three checks must hold: no real answer yet (none or Ignored), no request date or
            // one more than 62 whole days old, and the threshold for this reason. Example: with 10
            // hunt detail views, no answer and no date, closing a hunt details page publishes the
            // request. With an answer Ignored 10 days ago, nothing is published until the date is
            // more than 62 days old.
            bool waitingForResponse = feedbackInfo.Answer == null || feedbackInfo.Answer == FeedbackAnswer.Ignored;
            bool is_timeout_2_month = feedbackInfo.RequestDate == null || DateTime.UtcNow.Subtract(feedbackInfo.RequestDate.Value).Days > 62;
            bool is_locking_conditions_valid = reason == FeedbackProcessReason.BookingCompleted && feedbackInfo.BookingCompleted ||
                                               reason == FeedbackProcessReason.ChatClosed && feedbackInfo.ChatMessagesSent >= 3 ||
                                               reason == FeedbackProcessReason.HuntsDetailsClosed && feedbackInfo.HuntsViewsCount >= 10;

            bool needFeedbackRequest = waitingForResponse && is_timeout_2_month && is_locking_conditions_valid;

            if (needFeedbackRequest)
            {
                _messenger.Publish(new FeedbackRequestEvent(this));
            }
        }

        private MobileAppType ConvertPlatform(PlatformType platform)
        {
            switch (platform)
            {
                case PlatformType.Android: return MobileAppType.Android;
                case PlatformType.Ios: return MobileAppType.Ios;
                // Any other platform throws, which stops both server calls.
                default: throw new NotSupportedException($"Platform {platform} is not supported");
            }
        }

        private MobileAppReviewDecision ConvertAnswer(FeedbackAnswer answer)
        {
            switch (answer)
            {
                case FeedbackAnswer.Liked: return MobileAppReviewDecision.Liked;
                case FeedbackAnswer.Disliked: return MobileAppReviewDecision.Disliked;
            }
            // Every other answer, Ignored included, is sent to the server as Ignored.
            return MobileAppReviewDecision.Ignored;
        }

        private FeedbackAnswer ConvertDecision(MobileAppReviewDecision decision)
        {
            switch (decision)
            {
                case MobileAppReviewDecision.Liked: return FeedbackAnswer.Liked;
                case MobileAppReviewDecision.Disliked: return FeedbackAnswer.Disliked;
            }
            return FeedbackAnswer.Ignored;
        }
    }
}
