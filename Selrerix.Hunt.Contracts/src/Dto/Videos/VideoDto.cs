/*
 * Describes one video for listing: source id, title, description, VideoType, HLS stream URL and
 * images, creation time, an optional review public id, and location names as flat strings.
 * AnimalTypes holds a list of names beside the obsolete single AnimalTypeName. The nested
 * OutfitterDto extends UserDto with the outfitter's id, company name, slug, country and region,
 * rating, review count and URL.
 */
namespace Selrerix.Hunt.Dto.Videos
{
    using System;
    using System.Collections.Generic;
    using Selrerix.Hunt.Domain.Videos;

    public class VideoDto
    {
        public int Id { get; set; }
        public string SourceId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public VideoType Type { get; set; }
        public string UrlHLS { get; set; }
        public string ImageUrl { get; set; }
        public string ThumbnailUrl { get; set; }
        public DateTime CreationDate { get; set; }
        public OutfitterDto Outfitter { get; set; }
        public string ReviewPublicId { get; set; }
        public IList<string> AnimalTypes { get; set; }

        [Obsolete("Use AnimalTypes")]
        public string AnimalTypeName { get; set; }

        public string WorldRegionName { get; set; }
        public string CountryName { get; set; }
        public string CountryRegionName { get; set; }
        
        public class OutfitterDto : UserDto
        {
            public int Id { get; set; }
            public string CompanyName { get; set; }
            public string Slug { get; set; }
            public string Country { get; set; }
            public string CountryRegion { get; set; }
            public double Rating { get; set; }
            public int ReviewsCount { get; set; }
            public string Url { get; set; }
        }
    }
}
