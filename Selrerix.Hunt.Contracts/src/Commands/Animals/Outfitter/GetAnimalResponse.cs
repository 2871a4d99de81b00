/*
 * Response describing one animal for its outfitter. It mirrors the create request, but returns
 * animal type, territory and sales market as item DTOs and images as ImageV2Dto.
 */
using Selrerix.Hunt.Domain.Animals;
using Selrerix.Hunt.Dto;
using Selrerix.Hunt.Dto.AnimalTypes;
using Selrerix.Hunt.Dto.Animals;
using Selrerix.Hunt.Dto.SalesMarkets;
using Selrerix.Hunt.Dto.Territories;
using System.Collections.Generic;

namespace Selrerix.Hunt.Commands.Animals.Outfitter
{
    public class GetAnimalResponse : ISelrerixResponse
    {
        public AnimalTypeItemDto AnimalType { get; set; }
        public TerritoryItemDto Territory { get; set; }
        public SalesMarketItemDto SalesMarket { get; set; }
        public TrophyClassification? TrophyClassification { get; set; }
        public SizeDto AverageSize { get; set; }
        public SizeDto MaximumSize { get; set; }
        /// <summary>
        /// Nullable, as in the create and update requests.
        /// </summary>
        public decimal? LicenseFee { get; set; }
        public List<AnimalPriceDto> Prices { get; set; }
        public List<ImageV2Dto> Images { get; set; }
    }
}
