/*
 * Returns the vouchers that apply to the booking, as a list.
 */
using Selrerix.Hunt.Dto.Vouchers;

namespace Selrerix.Hunt.Commands.Vouchers.Hunter;

public class GetApplicableCouponsResponse : ISelrerixResponse
{
    public IList<VoucherDto> Items { get; set; }
}
