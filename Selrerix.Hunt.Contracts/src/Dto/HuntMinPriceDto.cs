/*
 * Describes a hunt's lowest price in one Currency with a discounted amount, a price type, the
 * minimum duration, party size and optional package count it assumes, and the included animals,
 * each paired with a count in AnimalDto.
 */
namespace Selrerix.Hunt.Dto
{
    using System.Collections.Generic;
    using Selrerix.Hunt.Domain.Hunts;
    using Selrerix.Hunt.Dto.Hunts;
    
    public class HuntMinPriceDto
    {
        public Currency Currency { get; set; }
        public decimal Amount { get; set; }
        public decimal DiscountedAmount { get; set; }
        public HuntPriceType PriceType { get; set; }
        public int MinDurationInDays { get; set; }
        public int HuntersCount { get; set; }
        public int GuestsCount { get; set; }
        public int? NumberOfPackages { get; set; }
        public IList<AnimalDto> IncludedHuntAnimals { get; set; }

        public class AnimalDto
        {
            public HuntAnimalDto HuntAnimal { get; set; }
            public int Count { get; set; }
        }
    }
}
