/*
 * One animal offered on a hunt, with display name, price, priority, quota range, fees and optional
 * discounts.
 */
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Hunt.Dto.Animals;

namespace Selrerix.Hunt.Dto.Hunts
{
    public class HuntAnimalDto
    {
        public int Id { get; set; }

        public string DisplayName { get; set; }

        public AnimalItemDto Animal { get; set; }

        public AnimalPriceDto AnimalPrice { get; set; }

        public HuntAnimalPriority Priority { get; set; }

        public RangeDto<int?> Quota { get; set; }

        public bool HasFlexibleQuota { get; set; }

        /// <summary>
        /// LicenseFee, PercentDiscount and AbsoluteDiscount are nullable while ShootingFee defaults
        /// to 0; Quota's bounds are nullable ints.
        /// </summary>
        public decimal? LicenseFee { get; set; }

        public decimal ShootingFee { get; set; }

        public int? PercentDiscount { get; set; }

        public decimal? AbsoluteDiscount { get; set; }

        public string EnhancedHuntingOption { get; set; }
    }
}
