/*
 * Identifies one voucher and the user; both values have private setters and are set together by
 * Extend.
 */
namespace Selrerix.Hunt.Commands.Vouchers.Outfitter;

public class GetVoucherRequest : ISelrerixRequest<GetVoucherResponse>
{
    public int VoucherId { get; private set; }
    public string UserName { get; private set; }

    public void Extend(int voucherId, string userName)
    {
        VoucherId = voucherId;
        UserName = userName;
    }
}
