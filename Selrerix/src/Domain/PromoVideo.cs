/*
 * Base for promo videos holding a video URL, an embed URL and a required `PromoImage`. Each value
 * is checked just before it is stored.
 */
namespace Selrerix.Domain 
{
    public abstract class PromoVideo : IdentifiableValueObject<PromoVideo>
    {
        public string VideoUrl { get; private set; }
        public string EmbedUrl { get; private set; }
        public PromoImage Image { get; private set; }

        protected PromoVideo() { }

        protected PromoVideo(string videoUrl, string embedUrl, PromoImage image)
        {
            Guard.AssertIsNotEmpty(videoUrl, "Promo video url");
            VideoUrl = videoUrl;

            Guard.AssertIsNotEmpty(embedUrl, "Promo video embed url");
            EmbedUrl = embedUrl;

            Guard.AssertIsSet(image, "Promo image");
            Image = image;
        }
    }
}
