/*
 * Navigation parameters pairing a hunt's details with booking parameters for reserving it; the
 * parameterless constructor leaves both null.
 */
using Selrerix.Hunt.Api.Models.Hunts;

namespace Selrerix.Hunt.Models
{
    public class HuntReserveViewRequest
    {
        public HuntReserveViewRequest()
        {
        }

        public HuntReserveViewRequest(HuntDetails huntDetails, BookingParameters bookingParameters)
        {
            HuntDetails = huntDetails;
            BookingParameters = bookingParameters;
        }

        public HuntDetails HuntDetails { get; set; }
     
        public BookingParameters BookingParameters { get; set; }
    }
}
