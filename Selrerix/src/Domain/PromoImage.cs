/*
 * Set of four image URIs that must all be non-empty. Equality comes from the `ValueObject` base.
 */
namespace Selrerix.Domain 
{
    public class PromoImage : ValueObject<PromoImage>
    {
        public string OriginalUri { get; private set; }
        public string ImageUri { get; private set; }
        public string ThumbnailUri { get; private set; }
        public string BannerUri { get; private set; }

        protected PromoImage() { }

        public PromoImage(string originalUri, string imageUri, string thumbnailUri, string bannerUri)
        {
            Update(originalUri, imageUri, thumbnailUri, bannerUri);
        }

        /// <summary>
        /// All four checks run before any property is assigned, so a check that throws leaves the
        /// earlier values in place.
        /// </summary>
        public void Update(string originalUri, string imageUri, string thumbnailUri, string bannerUri)
        {
            Guard.AssertIsNotEmpty(originalUri, "Original uri");
            Guard.AssertIsNotEmpty(imageUri, "Image uri");
            Guard.AssertIsNotEmpty(thumbnailUri, "Thumbnail uri");
            Guard.AssertIsNotEmpty(bannerUri, "Banner uri");

            OriginalUri = originalUri;
            ImageUri = imageUri;
            ThumbnailUri = thumbnailUri;
            BannerUri = bannerUri;
        }
    }
}
