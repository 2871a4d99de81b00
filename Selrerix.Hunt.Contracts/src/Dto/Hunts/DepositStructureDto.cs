/*
 * Deposit rule: type, optional amount and optional deadline in days after booking.
 */
using Selrerix.Hunt.Domain.Hunts;

namespace Selrerix.Hunt.Dto.Hunts
{
    public class DepositStructureDto
    {
        public DepositType DepositType { get; set; }

        public int? DepositAmount { get; set; }

        public int? DepositDeadlineInDaysAfterBooking { get; set; }
    }
}
