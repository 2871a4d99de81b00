/*
 * Fetches pages of videos from the web API and keeps the set of watched video IDs in settings. The
 * constructor subscribes to playback events, so a video that plays to its end is marked watched
 * automatically; marking publishes an update event carrying the full ID list, and IsVideoWatched
 * reads the same stored array.
 */
using System;
using Selrerix.Hunt.Commands.Videos;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Models;
using MvvmCross.Plugin.Messenger;
using System.Linq;

namespace Selrerix.Hunt.Services
{
    public class VideosService : IVideosService
    {
        private readonly IWebApiService _webApiService;
        private readonly ISettingsService _settingsService;
        private readonly IMvxMessenger _messenger;

        /// <summary>
        /// Kept for the service's lifetime because MvvmCross messenger subscriptions are weak by
        /// default and end once the token is collected.
        /// </summary>
        private readonly MvxSubscriptionToken _videoPlaybackEventToken;

        public VideosService(IWebApiService webApiService, ISettingsService settingsService, IMvxMessenger messenger)
        {
            _webApiService = webApiService;
            _settingsService = settingsService;
            _messenger = messenger;

            _videoPlaybackEventToken = _messenger.Subscribe<VideoPlaybackEvent>(OnVideoPlayback);
        }

        public Task<GetVideosResponse> GetVideos(int pageIndex, int pageSize, VideoSearchFilter filter)
        {
            var request = new GetVideosRequest
            {
                PageIndex = pageIndex,
                PageSize = pageSize,
                Types = filter.Types,
                Destination = filter.Destination,
                AnimalType = filter.Species
            };

            return _webApiService.GetVideos(request);
        }

        public void MarkVideoAsWatched(string videoId)
        {
            // Copies the stored array into a list, or starts empty if none is stored. An ID
            // already present returns early, so no duplicate is added and no event is published.
            var watchedIds = _settingsService.WatchedVideoIds?.ToList() ?? new();
            if (watchedIds.Contains(videoId))
                return;

            watchedIds.Add(videoId);
            _settingsService.WatchedVideoIds = watchedIds.ToArray();

            _messenger.Publish(new VideoWathcedStateUpdatedEvent(this, _settingsService.WatchedVideoIds));
        }

        public bool IsVideoWatched(string sourceId)
        {
            var watchedIds = _settingsService.WatchedVideoIds ?? Array.Empty<string>();
            return watchedIds.Contains(sourceId);
        }

        private void OnVideoPlayback(VideoPlaybackEvent e)
        {
            if (e.PlaybackEventType == VideoPlaybackEventType.Ended)
                MarkVideoAsWatched(e.Video.SourceId);
        }
    }
}
