/*
 * Outfitter landing page that adds response averages, rating, videos and territories, each
 * territory listing its animals, location, hunt count and accommodations with facilities and
 * images.
 */
using System.Collections.Generic;
using Selrerix.Hunt.Domain.Territories;
using Selrerix.Hunt.Dto.Outfitters;
using Selrerix.Hunt.Dto.Videos;

namespace Selrerix.Hunt.Dto.LandingPages;

public class OutfitterAutoLandingDto : AutoLandingDto
{
    /// <summary>
    /// Response rate and time are doubles with no range check here.
    /// </summary>
    public double AvgResponseRate { get; set; }

    public double AvgResponseTimeInDays { get; set; }

    public OutfitterRatingDto Rating { get; set; }

    public IList<VideoDto> Videos { get; set; }

    public List<TerritoryDto> Territories { get; set; }

    /// <summary>
    /// This nested TerritoryDto is distinct from Selrerix.Hunt.Dto.Territories.TerritoryDto; the
    /// Territories list binds to the nested type.
    /// </summary>
    public class TerritoryDto
    {
        public int Id { get; set; }
        
        public string Name { get; set; }
        
        /// <summary>
        /// TerritorySize is a free-form string, not a number.
        /// </summary>
        public string TerritorySize { get; set; }
        
        public FenceType FenceType { get; set; }
        
        public ForeignLanguages LanguagesSpokenByStaff { get; set; }
        
        public List<string> Animals { get; set; }
        
        public ImageV2Dto MainImage { get; set; }
        
        public GeolocationDto Geolocation { get; set; }
        
        public int  HuntsCount { get; set; }
        
        public string HuntsUrl { get; set; }
        
        public List<AccommodationDto> Accommodations { get; set; }
    }
    
    public class AccommodationDto
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public IList<LinkedListItemDto> Facilities { get; set; }

        public IList<ImageV2Dto> Images { get; set; }
    }
}
