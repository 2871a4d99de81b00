/*
 * Holds the URIs of one image in four forms: original, standard, thumbnail and banner.
 */
namespace Selrerix.Hunt.Api.Models
{
    public class ImageModel
    {
        public string OriginalUri { get; set; }
        public string ImageUri { get; set; }
        public string ThumbnailUri { get; set; }
        public string BannerUri { get; set; }
    }
}
