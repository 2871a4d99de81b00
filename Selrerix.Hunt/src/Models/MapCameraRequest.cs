/*
 * Immutable camera move request aimed at either one centre point or a whole region, optionally
 * animated.
 */
namespace Selrerix.Hunt.Models;

public class MapCameraRequest
{
    public MapCameraRequest(GeoLocation centerLocation, bool animated)
    {
        Location = centerLocation;
        Animated = animated;
    }

    public MapCameraRequest(GeoRegion region, bool animated)
    {
        Region = region;
        Animated = animated;
    }

    public GeoLocation Location { get; }

    public GeoRegion Region { get; }

    public bool Animated { get; }

    /// <summary>
    /// Each constructor sets only one of Location and Region, so this tells consumers which to use;
    /// passing a null region also gives false.
    /// </summary>
    public bool FromRegion => Region != null;

    public static MapCameraRequest ForLocation(GeoLocation location, bool animated) => new MapCameraRequest(location, animated);
    
    public static MapCameraRequest ForRegion(GeoRegion region, bool animated) => new MapCameraRequest(region, animated);
}
