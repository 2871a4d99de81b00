/*
 * Unpaged list of animals. Each nested AnimalDto extends AnimalItemDto with a sales market, a
 * single image and the full price list.
 */
using System.Collections.Generic;
using Selrerix.Hunt.Dto;
using Selrerix.Hunt.Dto.Animals;
using Selrerix.Hunt.Dto.SalesMarkets;

namespace Selrerix.Hunt.Commands.Animals.Outfitter
{
    public class GetAnimalsResponse : ISelrerixResponse
    {
        public class AnimalDto : AnimalItemDto
        {
            public SalesMarketItemDto SalesMarket { get; set; }
            public ImageV2Dto Image { get; set; }
            public List<AnimalPriceDto> Prices { get; set; }
        }

        public IList<AnimalDto> Items { get; set; }
    }
}
