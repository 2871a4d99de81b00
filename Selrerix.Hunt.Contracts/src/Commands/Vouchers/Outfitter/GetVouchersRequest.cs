/*
 * Requests a page of vouchers, optionally filtered by query text and voucher type; page index and
 * size are nullable, and UserName is set only through Extend.
 */
using Selrerix.Hunt.Domain.Vouchers;

namespace Selrerix.Hunt.Commands.Vouchers.Outfitter;

public class GetVouchersRequest : IPagedRequest, ISelrerixRequest<GetVouchersResponse>
{
    public string UserName { get; private set; }
    public string? Query { get; set; }
    public int? PageIndex { get; set; }
    public int? PageSize { get; set; }

    public VoucherType? VoucherType { get; set; }

    public void Extend(string userName)
    {
        UserName = userName;
    }
}
