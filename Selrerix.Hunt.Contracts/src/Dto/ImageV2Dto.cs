/*
 * Holds the URLs of one image's original, main, thumbnail and banner forms as plain strings.
 */
namespace Selrerix.Hunt.Dto
{
    public class ImageV2Dto
    {
        public string OriginalUrl { get; set; }
        public string ImageUrl { get; set; }
        public string ThumbnailUrl { get; set; }
        public string BannerUrl { get; set; }
    }
}
