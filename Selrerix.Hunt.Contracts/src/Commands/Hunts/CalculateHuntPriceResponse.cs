/*
 * Adds the hunt's own currency and the discounted total in that currency to the shared hunt price
 * data.
 */
using Selrerix.Hunt.Dto;
using Selrerix.Hunt.Dto.Bookings;

namespace Selrerix.Hunt.Commands.Hunts
{
    public class CalculateHuntPriceResponse : HuntPriceDto, ISelrerixResponse
    {
        public Currency HuntCurrency { get; set; }
        public decimal TotalPriceWithDiscountInHuntCurrency { get; set; }
    }
}
