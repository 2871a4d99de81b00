/*
 * Holds a point as decimal latitude and longitude; no range is checked.
 */
namespace Selrerix.Hunt.Dto
{
    public class GeolocationDto
    {
        public decimal Latitude { get; set; }
        public decimal Longitude { get; set; }
    }
}
