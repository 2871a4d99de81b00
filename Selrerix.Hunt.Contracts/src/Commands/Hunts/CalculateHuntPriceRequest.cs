/*
 * Price-calculation request that reuses the new-booking parameters of its base class; Extend fills
 * the inherited HuntId and the private-set OptionalUserName in one call.
 */
using Selrerix.Hunt.Dto.Bookings;

namespace Selrerix.Hunt.Commands.Hunts
{
    public class CalculateHuntPriceRequest : NewBookingParametersDto, ISelrerixRequest<CalculateHuntPriceResponse>
    {
        public string OptionalUserName { get; private set; }
        public bool? BypassCache { get; set; }
        public string BookingPublicId { get; set; }


        /// <summary>
        /// Together with Extend, this is the only way to set OptionalUserName.
        /// </summary>
        public void Extend(int huntId, string optionalUserName)
        {
            HuntId = huntId;
            OptionalUserName = optionalUserName;
        }
    }
}
