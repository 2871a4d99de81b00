/*
 * Discount set for hunter and guest daily rates and the total, each as an int percent and a
 * decimal absolute; unset values read 0.
 */
namespace Selrerix.Hunt.Dto.Hunts
{
    public class DiscountDto
    {
        public int HunterDailyRatePercent { get; set; }

        public int GuestDailyRatePercent { get; set; }

        public int TotalPercent { get; set; }

        public decimal HunterDailyRateAbsolute { get; set; }

        public decimal GuestDailyRateAbsolute { get; set; }

        public decimal TotalAbsolute { get; set; }
    }
}
