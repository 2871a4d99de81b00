/*
 * Turns app-wide messenger events into analytics calls. Enable subscribes handlers for navigation,
 * login, user update, signup, chat, booking and video events. Each handler builds a string-keyed
 * parameter dictionary and passes it to the abstract TrackEvent, TrackScreen or SetUserRole that a
 * platform subclass supplies. The user role is pushed once on Enable from stored settings and
 * again on each login or user update event. IsEnabled guards Enable and Disable so repeated calls
 * do nothing, and handlers run on thread-pool threads, so the subclass methods may be called off
 * the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selrerix.Hunt.Dto.Videos;
using Selrerix.Hunt.Infrastructure;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.ViewModels;
using Selrerix.Hunt.ViewModels.HuntDetailsViewModels;
using Selrerix.Hunt.ViewModels.HuntPriceCalculatorViewModels;
using Selrerix.Hunt.ViewModels.HuntReserveViewModels;
using Selrerix.Hunt.ViewModels.MainViewModels;
using Selrerix.Hunt.DomainEvents;
using Humanizer;
using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.Services
{
    public abstract class AnalyticsServiceBase : IAnalyticsService
    {
        /// <summary>
        /// Holds one token per subscription, because a messenger subscription stays alive only
        /// while its token is referenced and disposing the token unsubscribes. The list is null
        /// while the service is disabled.
        /// </summary>
        private List<MvxSubscriptionToken> _subscriptionEventTokens;
        private readonly ISettingsService _settingsService;
        private readonly IMvxMessenger _messenger;

        public bool IsEnabled { get; private set; }

        public abstract void SetUserRole(string userRole);
        public abstract void TrackEvent(string name, IDictionary<string, object> data);
        public abstract void TrackScreen(string className, string name);

        public AnalyticsServiceBase(ISettingsService settingsService, IMvxMessenger messenger)
        {
            _settingsService = settingsService;
            _messenger = messenger;
        }

        public virtual void Enable()
        {
            if (IsEnabled) return;

            // The role is reported before subscribing, so it is in place before any event handler
            // can fire.
            UpdateUserRole(_settingsService.CurrentUserRoles);

            _subscriptionEventTokens = new List<MvxSubscriptionToken>
            {
                _messenger.SubscribeOnThreadPoolThread<NavigationEvent>(OnNavigationChanged),
                _messenger.SubscribeOnThreadPoolThread<LoggedInEvent>(OnLoggedIn),
                _messenger.SubscribeOnThreadPoolThread<UserUpdatedEvent>(OnUserUpdated),
                _messenger.SubscribeOnThreadPoolThread<SignupEvent>(OnSignup),
                _messenger.SubscribeOnThreadPoolThread<ChatMessageSentEvent>(OnChatMessageSent),
                _messenger.SubscribeOnThreadPoolThread<HuntBookingEvent>(OnHuntBooking),
                _messenger.SubscribeOnThreadPoolThread<VideoOpenEvent>(OnVideoOpen),
                _messenger.SubscribeOnThreadPoolThread<VideoPlaybackEvent>(OnVideoPlayback),
                _messenger.SubscribeOnThreadPoolThread<VideoTagOpenEvent>(OnVideoTagOpen),
            };

            // The flag is set last, so an exception while subscribing leaves the service reported
            // as disabled.
            IsEnabled = true;
        }

        public virtual void Disable()
        {
            if (!IsEnabled) return;

            if (_subscriptionEventTokens != null)
            {
                foreach (var token in _subscriptionEventTokens)
                    token.Dispose();

                _subscriptionEventTokens = null;
            }

            IsEnabled = false;
        }

        /// <summary>
        /// One Opened navigation can lead to several tracking calls. Any PageViewModel outside the
        /// main and developer screens gets a screen view. Hunt details, price calculator and
        /// reserve screens also get view item, add to cart and begin checkout events. Other
        /// navigation types send nothing.
        /// </summary>
        private void OnNavigationChanged(NavigationEvent eventInfo)
        {
            if (eventInfo.NavigationType == NavigationEventType.Opened && eventInfo.ViewModel is PageViewModel page && !IsInternalOrSupportScreen(page))
            {
                var className = eventInfo.ViewModel.GetType().Name;
                // The screen name drops "ViewModel" and humanizes the rest, e.g.
                // "HuntDetailsViewModel" becomes "HuntDetails" and then "Hunt details".
                var name = eventInfo.ViewModel.GetType().Name.Replace("ViewModel", "").Humanize();
                TrackScreen(className, name);
            }

            if (eventInfo.NavigationType == NavigationEventType.Opened && eventInfo.ViewModel is HuntDetailsViewModel huntDetailsViewModel)
            {
                // This local handler captures the view model and detaches itself on the first
                // DetailsVisible change, so the deferred view item event is sent at most once per
                // opened screen.
                void TrackHuntCard(object sender, System.ComponentModel.PropertyChangedEventArgs e)
                {
                    if (e.PropertyName == nameof(huntDetailsViewModel.DetailsVisible))
                    {
                        huntDetailsViewModel.PropertyChanged -= TrackHuntCard;

                        TrackEvent(AnalyticsConstants.Events.ViewItem, GetHuntTrackingData(huntDetailsViewModel.HuntDetails));
                    }
                }

                // When details are already loaded the event is sent at once; otherwise it waits
                // for the DetailsVisible change.
                if (huntDetailsViewModel.HuntDetails != null)
                    TrackEvent(AnalyticsConstants.Events.ViewItem, GetHuntTrackingData(huntDetailsViewModel.HuntDetails));
                else
                    huntDetailsViewModel.PropertyChanged += TrackHuntCard;
            }

            if (eventInfo.NavigationType == NavigationEventType.Opened && eventInfo.ViewModel is HuntPriceCalculatorViewModel huntPriceCalculatorViewModel)
            {
                TrackEvent(AnalyticsConstants.Events.AddToCart, GetHuntTrackingData(huntPriceCalculatorViewModel.HuntDetails));
            }

            if (eventInfo.NavigationType == NavigationEventType.Opened && eventInfo.ViewModel is HuntReserveViewModel huntReserveViewModel)
            {
                TrackEvent(AnalyticsConstants.Events.BeginCheckout, GetHuntTrackingData(huntReserveViewModel.HuntDetails));
            }
        }

        private void OnLoggedIn(LoggedInEvent eventInfo)
        {
            UpdateUserRole(eventInfo.Roles);

            // The method is the humanized social platform, or "Email" when no platform is set.
            var method = eventInfo.SocialPlatform != null ? eventInfo.SocialPlatform.Value.Humanize() : "Email";
            var eventData = CombineEventDataParams(new KeyValuePair<string, object>(AnalyticsConstants.Param.Method, method));
            TrackEvent(AnalyticsConstants.Events.Login, eventData);
        }

        private void OnUserUpdated(UserUpdatedEvent eventInfo)
        {
            // A missing user or role list counts as no roles, which UpdateUserRole reports as
            // "Unknown".
            UpdateUserRole(eventInfo.User?.Roles?.ToArray() ?? Array.Empty<string>());
        }

        private void OnSignup(SignupEvent eventInfo)
        {
            var eventData = CombineEventDataParams(new KeyValuePair<string, object>(AnalyticsConstants.Param.UserRole, eventInfo.Role.Humanize()));
            TrackEvent(AnalyticsConstants.Events.Signup, eventData);
        }

        private void OnChatMessageSent(ChatMessageSentEvent eventInfo)
        {
            // The event is sent only when the chat's message list holds exactly one message, which
            // counts as the start of a conversation. Any other count, or a null list, sends
            // nothing.
            var isSupportConversationStart = eventInfo.Chat.Messages != null && eventInfo.Chat.Messages.Count == 1;
            if (!isSupportConversationStart)
                return;

            var eventData = CombineEventDataParams(new KeyValuePair<string, object>(AnalyticsConstants.Param.SupportChat, eventInfo.Message.SummonSupport));
            TrackEvent(AnalyticsConstants.Events.ChatStart, eventData);
        }

        private void OnHuntBooking(HuntBookingEvent eventInfo)
        {
            // Only successful bookings are tracked. The purchase carries the booking id as
            // transaction id and uses the same item fields as GetHuntTrackingData, but with the
            // discounted total price instead of the hunt's starting price.
            if (!eventInfo.Success)
                return;

            var eventData = CombineEventDataParams(
                new KeyValuePair<string, object>(AnalyticsConstants.Param.TransactionId, eventInfo.BookingId),
                new KeyValuePair<string, object>(AnalyticsConstants.Param.ItemId, eventInfo.HuntDetails.Id.ToString()),
                new KeyValuePair<string, object>(AnalyticsConstants.Param.ItemName, eventInfo.HuntDetails.HuntName),
                new KeyValuePair<string, object>(AnalyticsConstants.Param.ItemBrand, eventInfo.HuntDetails.OutfitterName),
                new KeyValuePair<string, object>(AnalyticsConstants.Param.ItemCategory, eventInfo.HuntDetails.TerritoryCountry),
                new KeyValuePair<string, object>(AnalyticsConstants.Param.ItemCategory2, eventInfo.HuntDetails.TerritoryRegion),
                new KeyValuePair<string, object>(AnalyticsConstants.Param.Price, (double)eventInfo.BookingDetails.Price.TotalPriceWithDiscount),
                new KeyValuePair<string, object>(AnalyticsConstants.Param.Currency, eventInfo.BookingDetails.Price.Currency.GetIso4217Alpha3Code()));
            TrackEvent(AnalyticsConstants.Events.Purchase, eventData);
        }

        private void OnVideoOpen(VideoOpenEvent eventInfo)
        {
            var videoData = GetVideoTrackingData(eventInfo.Video);
            // The Method parameter is reused to carry the view the video was opened from.
            videoData.Add(AnalyticsConstants.Param.Method, eventInfo.InitialViewName);
            TrackEvent(AnalyticsConstants.Events.VideoOpen, videoData);
        }

        private void OnVideoPlayback(VideoPlaybackEvent eventInfo)
        {
            // Pause and cancel are not tracked. Every other playback type is sent with its enum
            // name as the Method value.
            if (eventInfo.PlaybackEventType == VideoPlaybackEventType.Paused || 
                eventInfo.PlaybackEventType == VideoPlaybackEventType.Canceled)
                return;
            
            var videoData = GetVideoTrackingData(eventInfo.Video);
            videoData.Add(AnalyticsConstants.Param.Method, eventInfo.PlaybackEventType.ToString());
            TrackEvent(AnalyticsConstants.Events.VideoPlayback, videoData);
        }
        
        private void OnVideoTagOpen(VideoTagOpenEvent eventInfo)
        {
            var videoData = GetVideoTrackingData(eventInfo.Video);
            videoData.Add(AnalyticsConstants.Param.Method, eventInfo.TagType.ToString());
            TrackEvent(AnalyticsConstants.Events.VideoTag, videoData);
        }

        /// <summary>
        /// The outfitter check runs first, so roles passing both checks are reported as outfitter.
        /// Roles passing neither give "Unknown".
        /// </summary>
        private void UpdateUserRole(string[] userRoles)
        {
            string role;
            if (userRoles.ContainsOutfitterRole())
                role = UserRole.Outfitter.Humanize();
            else if (userRoles.ContainsHunterRole())
                role = UserRole.Hunter.Humanize();
            else
                role = "Unknown";

            SetUserRole(role);
        }

        /// <summary>
        /// Builds the item parameters shared by the view item, add to cart and begin checkout
        /// events. The price is the hunt's starting price as a double, and the currency is its ISO
        /// 4217 three-letter code.
        /// </summary>
        private IDictionary<string, object> GetHuntTrackingData(Api.Models.Hunts.HuntDetails huntDetails)
        {
            return CombineEventDataParams(
                new KeyValuePair<string, object>(AnalyticsConstants.Param.ItemId, huntDetails.Id.ToString()),
                new KeyValuePair<string, object>(AnalyticsConstants.Param.ItemName, huntDetails.HuntName),
                new KeyValuePair<string, object>(AnalyticsConstants.Param.ItemBrand, huntDetails.OutfitterName),
                new KeyValuePair<string, object>(AnalyticsConstants.Param.ItemCategory, huntDetails.TerritoryCountry),
                new KeyValuePair<string, object>(AnalyticsConstants.Param.ItemCategory2, huntDetails.TerritoryRegion),
                new KeyValuePair<string, object>(AnalyticsConstants.Param.Price, (double)huntDetails.PriceFrom),
                new KeyValuePair<string, object>(AnalyticsConstants.Param.Currency, huntDetails.HuntCurrency.GetIso4217Alpha3Code()));
        }
        
        private IDictionary<string, object> GetVideoTrackingData(VideoDto video)
        {
            // Category 2 falls back from country to country region to world region, then to
            // "Unknown". Category 3 is the first animal type, or "Unknown" when the list is null
            // or empty.
            return CombineEventDataParams(
                new KeyValuePair<string, object>(AnalyticsConstants.Param.ItemId, video.SourceId),
                new KeyValuePair<string, object>(AnalyticsConstants.Param.ItemName, video.Title),
                new KeyValuePair<string, object>(AnalyticsConstants.Param.ItemCategory, video.Type.Humanize()),
                new KeyValuePair<string, object>(AnalyticsConstants.Param.ItemCategory2,
                    video.CountryName ?? video.CountryRegionName ?? video.WorldRegionName ?? "Unknown"),
                new KeyValuePair<string, object>(AnalyticsConstants.Param.ItemCategory3,
                    video.AnimalTypes?.FirstOrDefault() ?? "Unknown"));
        }

        /// <summary>
        /// The Dictionary constructor throws on duplicate keys. The result is a new mutable
        /// dictionary, so the video handlers can add entries to it.
        /// </summary>
        private IDictionary<string, object> CombineEventDataParams(params KeyValuePair<string, object>[] data)
        {
            return new Dictionary<string, object>(data);
        }

        internal static bool IsInternalOrSupportScreen(PageViewModel page)
        {
            // The main screen, and any view model whose namespace contains "DeveloperViewModels",
            // are left out of screen tracking.
            return page is MainViewModel ||
                page.GetType().Namespace.Contains("DeveloperViewModels");
        }
    }
}
