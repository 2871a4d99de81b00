/*
 * Declares hunter voucher reads by data read mode, coupon lookup for proposed booking parameters,
 * gift-card combining, and a flag showing whether vouchers are reloading.
 */
using System.Threading.Tasks;

using Selrerix.Hunt.Commands.Vouchers.Hunter;
using Selrerix.Hunt.Dto.Bookings;
using Selrerix.Mobile.Services;

namespace Selrerix.Hunt.Services
{
    public interface IVouchersService
    {
        bool HunterVouchersReloading { get; }

        Task<GetVouchersResponse> GetHunterVouchers(DataReadMode readMode);
        Task<GetApplicableCouponsResponse> GetApplicableCoupons(NewBookingParametersDto bookingParameters);
        Task CombineGiftCards();
    }
}
