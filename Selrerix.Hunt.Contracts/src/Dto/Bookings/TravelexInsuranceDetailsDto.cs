/*
 * Holds an insurance policy's confirmation number, order, effective and expiry dates, customer
 * support text, traveler name and country, and policy rate.
 */
namespace Selrerix.Hunt.Dto.Bookings
{
    public class TravelexInsuranceDetailsDto
    {
        public string ConfirmationNumber { get; set; }
        public DateTime OrderDate { get; set; }
        public DateTime EffectiveDate { get; set; }
        public DateTime ExpireDate { get; set; }
        public string CustomerSupport { get; set; }
        public string TravelerFirstName { get; set; }
        public string TravelerLastName { get; set; }
        public string TravelerCountry { get; set; }
        public decimal PolicyRate { get; set; }
    }
}
