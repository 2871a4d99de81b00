/*
 * Keeps the older URI-named image properties beside the inherited URL ones; the class and each
 * member are marked Obsolete, so every use is flagged at build time.
 */
namespace Selrerix.Hunt.Dto
{
    using System;

    [Obsolete("Use ImageV2Dto or use inherited ImageV2Dto fields")]
    public class ImageDto : ImageV2Dto
    {
        [Obsolete("Use OriginalUrl")]
        public string OriginalUri { get; set; }

        [Obsolete("Use ImageUrl")]
        public string ImageUri { get; set; }

        [Obsolete("Use ThumbnailUrl")]
        public string ThumbnailUri { get; set; }

        [Obsolete("Use BannerUrl")]
        public string BannerUri { get; set; }

        [Obsolete("Use Order")]
        public int Order { get; set; }
    }
}
