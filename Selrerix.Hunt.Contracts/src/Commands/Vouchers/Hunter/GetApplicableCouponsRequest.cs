/*
 * Reuses every new-booking parameter to ask which vouchers apply, and adds a user name that only
 * Extend can set.
 */
using Selrerix.Hunt.Dto.Bookings;

namespace Selrerix.Hunt.Commands.Vouchers.Hunter;

public class GetApplicableCouponsRequest : NewBookingParametersDto, ISelrerixRequest<GetApplicableCouponsResponse>
{
    public string UserName { get; private set; }

    public void Extend(string userName)
    {
        UserName = userName;
    }
}
