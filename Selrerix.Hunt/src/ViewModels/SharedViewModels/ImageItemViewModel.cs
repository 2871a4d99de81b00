/*
 * Wraps a single image URL as a gallery item whose share link is that same URL; Title and
 * Description stay unset because the base parameterless constructor is used.
 */
namespace Selrerix.Hunt.ViewModels.SharedViewModels
{
    public class ImageItemViewModel : MediaItemViewModel
    {
        private string _imageUrl;

        public ImageItemViewModel(string imageUrl)
        {
            ImageUrl = imageUrl;
        }

        public string ImageUrl
        {
            get => _imageUrl;
            private set => SetProperty(ref _imageUrl, value);
        }

        public override string GetMediaItemShareUrl()
        {
            return _imageUrl;
        }
    }
}
