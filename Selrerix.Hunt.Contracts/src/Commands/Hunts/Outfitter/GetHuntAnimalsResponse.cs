/*
 * A hunt's animal entries, returned with its territory id, sales market id, currency and package
 * flag for context.
 */
using System.Collections.Generic;
using Selrerix.Hunt.Dto.Hunts;

namespace Selrerix.Hunt.Commands.Hunts.Outfitter
{
    public class GetHuntAnimalsResponse : ISelrerixResponse
    {
        public int TerritoryId { get; set; }
        public int SalesMarketId { get; set; }

        public Currency Currency { get; set; }

        public bool IsPackage { get; set; }

        public List<HuntAnimalDto> HuntAnimals { get; set; }
    }
}
