/*
 * Turns a VideoDto into a gallery item: the constructor copies the playback data and derives one
 * destination tag, one animal tag and the outfitter name. Playback events and tag taps are
 * published through the MvvmCross messenger, which is resolved only on first use. A tapped tag is
 * classified, turned into a SelectVideoTagRequest and passed to the command supplied by the owner,
 * which is why SelectVideoTagCommand exists only when that command is given.
 */
using Selrerix.Hunt.Domain.Videos;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Dto.Videos;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Selrerix.Hunt.ViewModels.SharedViewModels
{
    public class VideoItemViewModel : MediaItemViewModel
    {
        private readonly IMvxAsyncCommand<SelectVideoTagRequest> _selectTagCommand;
        private readonly Lazy<IMvxMessenger> _messanger;

        private string _urlHLS;
        private VideoType _videoType;
        private DateTime _creationDate;
        private string _destinationTag;
        private string _animalTag;
        private string _outfitterTag;
        private string _thumbnailUrl;
        private string _imageUrl;
        private VideoItemSettings _settings;

        public VideoItemViewModel(VideoDto video, VideoItemSettings settings = null)
            : base(video.Title, video.Description)
        {
            // Lazy defers resolving the messenger until the first event is published.
            _messanger = new Lazy<IMvxMessenger>(GetMessanger);

            UrlHLS = video.UrlHLS;
            VideoType = video.Type;
            CreationDate = video.CreationDate;
            // Takes the most specific name available: country, else country region, else world
            // region; if all are null the tag is null.
            DestinationTag = video.CountryName ?? video.CountryRegionName ?? video.WorldRegionName;
            // Only the first animal type becomes a tag; a null list gives null.
            AnimalTag = video.AnimalTypes?.FirstOrDefault();
            OutfitterTag = video.Outfitter?.CompanyName;
            ThumbnailUrl = video.ThumbnailUrl;
            ImageUrl = video.ImageUrl;
            // A null settings argument falls back to VideoItemSettings.Default.
            Settings = settings ?? VideoItemSettings.Default;

            RisePlaybackEventCommand = new MvxCommand<VideoPlaybackEventType>(RisePlaybackEvent);

            Video = video;
        }

        public VideoItemViewModel(VideoDto video, IMvxAsyncCommand<SelectVideoTagRequest> selectTagCommand, VideoItemSettings settings = null)
            : this(video, settings)
        {
            _selectTagCommand = selectTagCommand;

            // Without this constructor, _selectTagCommand and SelectVideoTagCommand stay null.
            SelectVideoTagCommand = new MvxAsyncCommand<string>(SelectVideoTag);
        }

        public string UrlHLS
        {
            get => _urlHLS;
            private set => SetProperty(ref _urlHLS, value);
        }

        public VideoType VideoType
        {
            get => _videoType;
            private set => SetProperty(ref _videoType, value);
        }

        public DateTime CreationDate
        {
            get => _creationDate;
            private set => SetProperty(ref _creationDate, value);
        }

        public string DestinationTag
        {
            get => _destinationTag;
            private set => SetProperty(ref _destinationTag, value);
        }

        public string AnimalTag
        {
            get => _animalTag;
            private set => SetProperty(ref _animalTag, value);
        }

        public string OutfitterTag
        {
            get => _outfitterTag;
            private set => SetProperty(ref _outfitterTag, value);
        }

        public string ThumbnailUrl
        {
            get => _thumbnailUrl;
            private set => SetProperty(ref _thumbnailUrl, value);
        }

        public string ImageUrl
        {
            get => _imageUrl;
            private set => SetProperty(ref _imageUrl, value);
        }

        public VideoItemSettings Settings
        {
            get => _settings;
            private set => SetProperty(ref _settings, value);
        }

        internal VideoDto Video { get; private set; }

        public override string GetMediaItemShareUrl()
        {
            // The URL service is resolved on each call, and its VimeoUrl is joined with the
            // video's SourceId.
            return Path.Combine(Mvx.IoCProvider.Resolve<IUrlService>().VimeoUrl, Video.SourceId);
        }

        public IMvxCommand<VideoPlaybackEventType> RisePlaybackEventCommand { get; private set; }

        private void RisePlaybackEvent(VideoPlaybackEventType playbackEventType)
        {
            // Each event carries this item, its VideoDto and the event type.
            _messanger.Value.Publish(new VideoPlaybackEvent(this, Video, playbackEventType));
        }

        public IMvxAsyncCommand<string> SelectVideoTagCommand { get; private set; }

        private async Task SelectVideoTag(string tag)
        {
            // A tag matching neither the animal nor the outfitter tag counts as a destination; the
            // outfitter check runs last, so it wins when both tags are equal.
            var tagType = VideoTagType.Destination;
            if (tag == _animalTag)
                tagType = VideoTagType.Animal;
            if (tag == _outfitterTag)
                tagType = VideoTagType.Outfitter;

            // The open event is published before navigation and always carries the destination
            // tag, whatever type was tapped.
            _messanger.Value.Publish(new VideoTagOpenEvent(this, Video, _destinationTag, tagType));

            var request = new SelectVideoTagRequest();

            // The request carries only the field for the chosen type; for an outfitter that is the
            // outfitter's id, not the tapped name.
            if (tagType == VideoTagType.Destination)
                request.Destination = _destinationTag;
            if (tagType == VideoTagType.Animal)
                request.Animal = _animalTag;
            if (tagType == VideoTagType.Outfitter)
                request.OutfitterId = Video.Outfitter.Id;

            await _selectTagCommand.ExecuteAsync(request);
        }

        private IMvxMessenger GetMessanger() => Mvx.IoCProvider.Resolve<IMvxMessenger>();
    }
}
