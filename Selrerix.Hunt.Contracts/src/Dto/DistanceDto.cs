/*
 * Holds a decimal distance value with the DistanceUnits it uses.
 */
namespace Selrerix.Hunt.Dto
{
    using Selrerix.GeoIP;

    public class DistanceDto
    {
        public DistanceUnits Units { get; set; }
        public decimal Value { get; set; }
    }
}
