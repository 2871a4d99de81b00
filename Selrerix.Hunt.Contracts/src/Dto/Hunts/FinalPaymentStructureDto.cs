/*
 * Final payment rule: period kind and an optional deadline in days.
 */
using Selrerix.Hunt.Domain.Hunts;

namespace Selrerix.Hunt.Dto.Hunts
{
    public class FinalPaymentStructureDto
    {
        public FinalPaymentPeriod Period { get; set; }

        public int? DeadlineInDays { get; set; }
    }
}
