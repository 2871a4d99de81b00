/*
 * Lists vouchers, each a VoucherDto widened with its target outfitter and hunt, link strings for
 * both, and the number of times it was used.
 */
using Selrerix.Hunt.Dto;
using Selrerix.Hunt.Dto.Hunts;
using Selrerix.Hunt.Dto.Vouchers;

namespace Selrerix.Hunt.Commands.Vouchers.Hunter;

public class GetVouchersResponse : ISelrerixResponse
{
    public List<VoucherItemDto> Items { get; set; }

    public class VoucherItemDto : VoucherDto
    {
        public UserDto TargetOutfitter { get; set; }
        public string TargetOutfitterUrl { get; set; }
        public HuntItemDto TargetHunt { get; set; }
        public string TargetHuntUrl { get; set; }
        public int NumberOfUsages { get; set; }
    }
}
