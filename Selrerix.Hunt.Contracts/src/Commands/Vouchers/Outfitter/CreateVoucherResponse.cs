/*
 * Returns the ids of the created vouchers as a list.
 */
namespace Selrerix.Hunt.Commands.Vouchers.Outfitter;

public class CreateVoucherResponse : ISelrerixResponse
{
    public IList<int> VoucherIds { get; set; }
}
