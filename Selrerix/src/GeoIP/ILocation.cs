/*
 * Exposes a geographic point as decimal latitude and longitude values.
 */
namespace Selrerix.GeoIP;

public interface ILocation
{
    decimal Latitude { get; }
    decimal Longitude { get; }
}
