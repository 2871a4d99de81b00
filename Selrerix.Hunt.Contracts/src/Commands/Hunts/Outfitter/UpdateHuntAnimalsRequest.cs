/*
 * Sends the animals of a hunt. Each animal is tied to an animal price id and has a priority, a
 * quota range, a shooting fee, optional percent and absolute discounts and an enhanced option
 * text.
 */
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Hunt.Dto;
using System.Collections.Generic;

namespace Selrerix.Hunt.Commands.Hunts.Outfitter;

public class UpdateHuntAnimalsRequest : ISelrerixRequest<VoidResponse>
{
    public void Extend(int huntId, string userName, string realUserName)
    {
        HuntId = huntId;
        UserName = userName;
        RealUserName = realUserName;
    }

    public int HuntId { get; private set; }

    public string UserName { get; private set; }

    public string RealUserName { get; private set; }

    public List<HuntAnimalDto> HuntAnimals {get;set;}
        
    public class HuntAnimalDto
    {
        public int AnimalPriceId { get; set; }

        public HuntAnimalPriority Priority { get; set; }

        /// <summary>
        /// The range's type argument is int?, unlike the int ranges of the main details, so its
        /// values may be null.
        /// </summary>
        public RangeDto<int?> Quota { get; set; }

        public decimal ShootingFee { get; set; }

        public int? PercentDiscount { get; set; }

        public decimal? AbsoluteDiscount { get; set; }

        public string EnhancedHuntingOption { get; set; }
    }
}
