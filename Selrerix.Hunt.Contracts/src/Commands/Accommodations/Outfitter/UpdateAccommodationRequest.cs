/*
 * Request to overwrite an existing accommodation, answered with VoidResponse. Unlike creation, it
 * has no TerritoryId or SalesMarketId, so this request cannot change them. AccommodationId and
 * both user names are set only by Extend, so a freshly bound request targets id 0 until Extend
 * runs.
 */
using Selrerix.Hunt.Domain.Accommodations;
using Selrerix.Hunt.Dto;
using Selrerix.Hunt.Dto.Accommodations;

namespace Selrerix.Hunt.Commands.Accommodations.Outfitter
{
    public class UpdateAccommodationRequest : ISelrerixRequest<VoidResponse>
    {
        public int AccommodationId { get; private set; }
        public string UserName { get; private set; }
        public string RealUserName { get; private set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public AccommodationType Type { get; set; }
        public int? Capacity { get; set; }
        public bool OneGroupAtATime { get; set; }
        public bool IsOnTerritory { get; set; }
        public string DistanceFromTerritory { get; set; }
        public bool PriceIncludedInDailyRate { get; set; }
        public StarsRating? HotelRating { get; set; }
        public List<LinkedListItemDto> Facilities { get; set; }
        public List<AccommodationRateDto> AccommodationRates { get; set; }
        /// <summary>
        /// Uses CropableImageDto, the same image input type as creation, while reads return
        /// ImageV2Dto.
        /// </summary>
        public List<CropableImageDto> Images { get; set; }

        public void Extend(int accommodationId, string userName, string realUserName)
        {
            AccommodationId = accommodationId;
            UserName = userName;
            RealUserName = realUserName;
        }
    }
}
