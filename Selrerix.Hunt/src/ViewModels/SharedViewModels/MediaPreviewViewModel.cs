/*
 * Holds a preview image and whether it stands for a video; the VideoDto constructor chains through
 * the two-argument one to use the thumbnail as ImageUrl and set IsVideo true, and a null video
 * gives a null ImageUrl.
 */
using Selrerix.Hunt.Dto.Videos;
using MvvmCross.ViewModels;

namespace Selrerix.Hunt.ViewModels.SharedViewModels
{
    public class MediaPreviewViewModel : MvxViewModel
    {
        private string _imageUrl;
        private bool _isVideo;

        public MediaPreviewViewModel()
        {
        }

        public MediaPreviewViewModel(string imageUrl)
        {
            ImageUrl = imageUrl;
        }

        public MediaPreviewViewModel(string imageUrl, bool isVideo)
            : this(imageUrl)
        {
            IsVideo = isVideo;
        }

        public MediaPreviewViewModel(VideoDto video)
            : this(video?.ThumbnailUrl, true)
        {
        }

        public string ImageUrl
        {
            get => _imageUrl;
            set => SetProperty(ref _imageUrl, value);
        }

        public bool IsVideo
        {
            get => _isVideo;
            set => SetProperty(ref _isVideo, value);
        }
    }
}
