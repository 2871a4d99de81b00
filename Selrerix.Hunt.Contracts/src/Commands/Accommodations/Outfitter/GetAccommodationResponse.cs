/*
 * Response describing one accommodation for its outfitter. Its fields mirror the create request,
 * except that territory and sales market come back as item DTOs instead of ids, and images come
 * back as ImageV2Dto instead of CropableImageDto.
 */
using System.Collections.Generic;
using Selrerix.Hunt.Domain.Accommodations;
using Selrerix.Hunt.Dto;
using Selrerix.Hunt.Dto.Accommodations;
using Selrerix.Hunt.Dto.SalesMarkets;
using Selrerix.Hunt.Dto.Territories;

namespace Selrerix.Hunt.Commands.Accommodations.Outfitter
{
    public class GetAccommodationResponse : ISelrerixResponse
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public AccommodationType Type { get; set; }
        public TerritoryItemDto Territory { get; set; }
        public SalesMarketItemDto SalesMarket { get; set; }
        public int? Capacity { get; set; }
        public bool OneGroupAtATime { get; set; }
        public bool IsOnTerritory { get; set; }
        public string DistanceFromTerritory { get; set; }
        /// <summary>
        /// Nullable StarsRating, matching the optional rating on create and update.
        /// </summary>
        public StarsRating? HotelRating { get; set; }
        public List<LinkedListItemDto> Facilities { get; set; }
        public bool PriceIncludedInDailyRate { get; set; }
        public List<AccommodationRateDto> AccommodationRates { get; set; }
        public List<ImageV2Dto> Images { get; set; }
    }
}
