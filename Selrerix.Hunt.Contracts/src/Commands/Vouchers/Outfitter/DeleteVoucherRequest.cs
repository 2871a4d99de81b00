/*
 * Names the voucher to delete and the acting user; both are fixed by the constructor and read-only
 * from outside.
 */
namespace Selrerix.Hunt.Commands.Vouchers.Outfitter;

public class DeleteVoucherRequest : ISelrerixRequest<VoidResponse>
{
    public int VoucherId { get; private set; }
    public string UserName { get; private set; }

    public DeleteVoucherRequest(int voucherId, string userName)
    {
        VoucherId = voucherId;
        UserName = userName;
    }
}
