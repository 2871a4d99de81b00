/*
 * Holds only the requesting user's name, which is set through Extend because its setter is
 * private.
 */
using Selrerix.Hunt.Domain.Vouchers;

namespace Selrerix.Hunt.Commands.Vouchers.Hunter;

public class GetVouchersRequest : ISelrerixRequest<GetVouchersResponse>
{
    public string UserName { get; private set; }

    public void Extend(string userName)
    {
        UserName = userName;
    }
}
