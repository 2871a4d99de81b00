/*
 * Represents an image by its original, display, thumbnail and banner URLs plus a display order.
 * Both constructing and merging go through Update. That method requires non-blank display,
 * thumbnail and banner URLs but allows a null original URL.
 */
namespace Selrerix.Domain;

public abstract class Image : IdentifiableValueObject<Image>, IMergableEntity<Image>
{
    public string? OriginalUrl { get; private set; }
    
    public string? ImageUrl { get; private set; }
    
    public string? ThumbnailUrl { get; private set; }
    
    public string? BannerUrl { get; private set; }

    public int Order { get; set; }

    protected Image()
    {
    }

    protected Image(string? originalUrl, string? imageUrl, string? thumbnailUrl, string? bannerUrl, int order)
    {
        Update(originalUrl, imageUrl, thumbnailUrl, bannerUrl, order);
    }

    public void Update(string? originalUrl, string? imageUrl, string? thumbnailUrl, string? bannerUrl, int order)
    {
        // All three checks run before any property is assigned. A blank URL therefore throws and
        // leaves the image unchanged.
        Guard.AssertIsNotEmpty(imageUrl, "Image url");
        Guard.AssertIsNotEmpty(thumbnailUrl, "Thumbnail url");
        Guard.AssertIsNotEmpty(bannerUrl, "Banner url");

        OriginalUrl = originalUrl;
        ImageUrl = imageUrl;
        ThumbnailUrl = thumbnailUrl;
        BannerUrl = bannerUrl;
        Order = order;
    }

    /// <summary>
    /// Copies another image's values through the same checks.
    /// </summary>
    public void Update(Image newValues) => Update(newValues.OriginalUrl, newValues.ImageUrl, newValues.ThumbnailUrl, newValues.BannerUrl, newValues.Order);
}
