/*
 * Item view model for one video in a list. The constructor copies the display fields from a
 * VideoDto once, formats the date, picks up to two distinct tags and keeps the DTO in Video for
 * code in the same assembly. Every property setter is private, so values are set only in the
 * constructor.
 */
using System.Linq;
using Selrerix.Hunt.Dto.Videos;
using Selrerix.Hunt.Domain.Videos;
using JetBrains.Annotations;

namespace Selrerix.Hunt.ViewModels.VideosViewModels
{
    public class VideoPreviewItemViewModel : ItemViewModel
    {
        private string _imageUrl;
        [UsedImplicitly]
        public string ImageUrl
        {
            get => _imageUrl;
            private set => SetProperty(ref _imageUrl, value);
        }
        
        private string _title;
        [UsedImplicitly]
        public string Title
        {
            get => _title;
            private set => SetProperty(ref _title, value);
        }

        private string _description;
        [UsedImplicitly]
        public string Description
        {
            get => _description;
            private set => SetProperty(ref _description, value);
        }

        private string _tagFirst;
        [UsedImplicitly]
        public string TagFirst
        {
            get => _tagFirst;
            private set => SetProperty(ref _tagFirst, value);
        }

        private string _tagSecond;
        [UsedImplicitly]
        public string TagSecond
        {
            get => _tagSecond;
            private set => SetProperty(ref _tagSecond, value);
        }

        private string _creationDate;
        [UsedImplicitly]
        public string CreationDate
        {
            get => _creationDate;
            private set => SetProperty(ref _creationDate, value);
        }

        private VideoType _videoType;
        [UsedImplicitly]
        public VideoType VideoType
        {
            get => _videoType;
            private set => SetProperty(ref _videoType, value);
        }

        internal VideoDto Video { get; private set; }

        public VideoPreviewItemViewModel(VideoDto video)
        {
            ImageUrl = video.ImageUrl;
            Title = video.Title;
            Description = video.Description;
            // Produces the day, full month name and year, a comma, then the short time pattern;
            // the current culture decides the month name and the time form.
            CreationDate = $"{video.CreationDate:d MMMM yyyy}, {video.CreationDate:t}";
            VideoType = video.Type;

            // TagFirst takes the first non-null of country, country region and world region, then
            // falls back to the first animal type. TagSecond is always the first animal type. When
            // there are no place names and the animal types are [X], both come out as X, so
            // TagSecond is cleared and the tag appears only once.
            TagFirst = video.CountryName ?? video.CountryRegionName ?? video.WorldRegionName ?? video.AnimalTypes?.FirstOrDefault();
            TagSecond = video.AnimalTypes?.FirstOrDefault();
            if (TagFirst == TagSecond)
                TagSecond = null;

            Video = video;
        }
    }
}
