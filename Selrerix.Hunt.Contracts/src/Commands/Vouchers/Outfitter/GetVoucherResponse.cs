/*
 * Returns one voucher's VoucherDto fields plus its hunter, target hunt, usage count and the
 * nullable date of the outfitter's last reminder.
 */
using Selrerix.Hunt.Dto.Hunters;
using Selrerix.Hunt.Dto.Hunts;
using Selrerix.Hunt.Dto.Vouchers;

namespace Selrerix.Hunt.Commands.Vouchers.Outfitter;

public class GetVoucherResponse : VoucherDto, ISelrerixResponse
{
    public HunterItemDto Hunter { get; set; }
    public HuntItemDto TargetHunt { get; set; }
    public int NumberOfUsages { get; set; }
    public DateTime? LastReminderByOutfitterDate { get; set; }
}
