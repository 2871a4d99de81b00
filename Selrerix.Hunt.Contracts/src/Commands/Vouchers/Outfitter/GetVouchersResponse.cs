/*
 * Returns a paged list whose item type is the nested VoucherItemDto: VoucherDto plus hunter,
 * target hunt, usage count and last outfitter reminder date.
 */
using Selrerix.Hunt.Dto.Hunters;
using Selrerix.Hunt.Dto.Hunts;
using Selrerix.Hunt.Dto.Vouchers;

namespace Selrerix.Hunt.Commands.Vouchers.Outfitter;

public class GetVouchersResponse : PagedResponse<GetVouchersResponse.VoucherItemDto>, ISelrerixResponse
{
    public class VoucherItemDto : VoucherDto
    {
        public HunterItemDto Hunter { get; set; }

        public HuntItemDto TargetHunt { get; set; }
        public int NumberOfUsages { get; set; }
        public DateTime? LastReminderByOutfitterDate { get; set; }
    }
}
