/*
 * Territory search results as one Items list. The nested TerritoryDto and OutfitterDto form a
 * lighter, standalone shape. They are not the shared territory DTO that GetHuntResponse extends.
 */
using System.Collections.Generic;
using Selrerix.Hunt.Domain.Territories;
using Selrerix.Hunt.Dto;

namespace Selrerix.Hunt.Commands.Hunts
{
    public class SearchTerritoriesResponse : ISelrerixResponse
    {
        /// <summary>
        /// Has no base type, so no fields are inherited from the shared territory DTO. Animals
        /// holds plain strings.
        /// </summary>
        public class TerritoryDto
        {
            public class OutfitterDto
            {
                public int Id { get; set; }
                public string ContactName { get; set; }
                public string StaffMemberDetails { get; set; }
                public ImageV2Dto Photo { get; set; }
                public double AvgResponseRate { get; set; }
                public double AvgResponseTimeInDays { get; set; }
                public double AverageHuntersRating { get; set; }
                public int HunterReviewsCount { get; set; }
            }

            public int Id { get; set; }
            public string TerritorySize { get; set; }
            /// <summary>
            /// Here FenceType has no SingleFlagValue attribute, unlike on
            /// GetHuntResponse.TerritoryDto.
            /// </summary>
            public FenceType FenceType { get; set; }
            public string FencedArea { get; set; }
            public List<string> Animals { get; set; }
            public ImageV2Dto MainImage { get; set; }
            public GeolocationDto Geolocation { get; set; }
            public OutfitterDto Outfitter { get; set; }
            public int HuntsCount { get; set; }
            /// <summary>
            /// Sent alongside HuntsCount for the same territory.
            /// </summary>
            public HuntMinPriceDto HuntMinPrice { get; set; }
        }

        public List<TerritoryDto> Items { get; set; }
    }
}
