/*
 * Compile-time constants shared across the app: production and test site and API roots, a support
 * address, size and count limits, feedback timing thresholds, a page size, an app-link path and a
 * custom HTTP status code.
 */
using System.Net;

namespace Selrerix.Hunt.Infrastructure;

public static class Constants
{
    public const string WebsiteDomain = "www.trophy-trips.example";
    public const string WebsiteTestDomain = "test.trophy-trips.example";

    public const string WebsiteRoot = "https://" + WebsiteDomain;
    public const string ApiRoot = "https://api.trophy-trips.example";

    public const string WebsiteTestRoot = "https://" + WebsiteTestDomain;
    public const string ApiTestRoot = "https://test-api.trophy-trips.example";
    
    public const string SupportEmail = "support@trophy-trips.example";

    public const bool UseRefreshToken = true; //Token refreshing turned on/off
    
    public const long MaxResponseContentBufferSize = 6000000;
    /// <summary>
    /// 20 * 1000000 = 20,000,000 bytes, counted in decimal megabytes, not 20 * 1024 * 1024.
    /// </summary>
    public const long MaxChatFileSizeInBytes = 20 * 1000000;
    public const int ThumbnailsWidth = 200;
    public const int ThumbnailsHeight = 200;

    public const int PincodeLength = 6;
    public const int MapApproximationMarkersCount = 20;
    public const int HomeScreenLocalImagesCount = 7;
    public const int HomeScreenImageChangeDaysPeriod = 7;
    public const int FeedbackTimeoutInDays = 62;
    public const int FeedbackIgnoreTimeoutInDays = 7;
    public const int FeedbackHuntDetailsVisits = 10;
    public const int FeedbackChatMessagesSent = 3;
    public const int LoginRequestTimeoutInHours = 24;
    public const int CollectionPageSize = 20;
    
    public const string AppLinkStripeSlug = "/mobileStripe";

    /// <summary>
    /// 452 has no named HttpStatusCode member; the cast is allowed because an enum accepts any
    /// value of its underlying type.
    /// </summary>
    public const HttpStatusCode ApiVersionIncompatibilityHttpStatusCode = (HttpStatusCode)452;
}
