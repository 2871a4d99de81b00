/*
 * Unpaged response listing accommodations. Items holds the nested AccommodationDto, which extends
 * AccommodationItemDto with type, capacity, rating, sales market and a single image.
 */
using System.Collections.Generic;
using Selrerix.Hunt.Domain.Accommodations;
using Selrerix.Hunt.Dto;
using Selrerix.Hunt.Dto.Accommodations;
using Selrerix.Hunt.Dto.SalesMarkets;

namespace Selrerix.Hunt.Commands.Accommodations.Outfitter
{
    public class GetAccommodationsResponse : ISelrerixResponse
    {
        public class AccommodationDto : AccommodationItemDto
        {
            public AccommodationType Type { get; set; }
            public int? Capacity { get; set; }
            public StarsRating? HotelRating { get; set; }
            public SalesMarketItemDto SalesMarket { get; set; }
            /// <summary>
            /// One image per list row, unlike the full Images list in GetAccommodationResponse.
            /// </summary>
            public ImageV2Dto Image { get; set; }
        }

        public IList<AccommodationDto> Items { get; set; }
    }
}
