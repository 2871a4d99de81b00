/*
 * Outfitter request to create an accommodation, answered with the new Id in
 * CreateAccommodationResponse. Most fields come from the caller's input. UserName and RealUserName
 * have private setters, so they are filled only through Extend once the request object exists.
 */
using Selrerix.Hunt.Domain.Accommodations;
using Selrerix.Hunt.Dto;
using Selrerix.Hunt.Dto.Accommodations;

namespace Selrerix.Hunt.Commands.Accommodations.Outfitter
{
    public class CreateAccommodationRequest : ISelrerixRequest<CreateAccommodationResponse>
    {
        public string UserName { get; private set; }
        public string RealUserName { get; private set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public AccommodationType Type { get; set; }
        /// <summary>
        /// Non-nullable, so it reads 0 when the caller leaves it out, unlike the nullable
        /// SalesMarketId and Capacity.
        /// </summary>
        public int TerritoryId { get; set; }
        public int? SalesMarketId { get; set; }
        public int? Capacity { get; set; }
        public bool OneGroupAtATime { get; set; }
        public bool IsOnTerritory { get; set; }
        public string DistanceFromTerritory { get; set; }
        public StarsRating? HotelRating { get; set; }
        public List<LinkedListItemDto> Facilities { get; set; }
        public bool PriceIncludedInDailyRate { get; set; }
        public List<AccommodationRateDto> AccommodationRates { get; set; }
        public List<CropableImageDto> Images { get; set; }

        /// <summary>
        /// Until this runs, both user names stay null; the method stores the values without
        /// checking them.
        /// </summary>
        public void Extend(string userName, string realUserName)
        {
            UserName = userName;
            RealUserName = realUserName;
        }
    }
}
