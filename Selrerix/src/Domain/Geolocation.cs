/*
 * Holds a latitude and longitude pair. Both constructors that take values, and later changes, go
 * through Update, which checks the ranges. The parameterless constructor leaves both coordinates
 * at 0.
 */
using Selrerix.GeoIP;

namespace Selrerix.Domain;

public class Geolocation : ValueObject<Geolocation>, ILocation
{
    public decimal Latitude { get; private set; }

    public decimal Longitude { get; private set; }

    public Geolocation()
    {
    }

    public Geolocation(Geolocation other) : this(other.Latitude, other.Longitude)
    {
    }

    public Geolocation(decimal latitude, decimal longitude)
    {
        Update(latitude, longitude);
    }

    /// <summary>
    /// Bounds are inclusive, so 90 passes and 90.1 throws. Both checks run before either property
    /// is set, so a rejected call keeps the previous coordinates.
    /// </summary>
    public void Update(decimal latitude, decimal longitude)
    {
        if (latitude is < -90 or > 90) throw new DomainViolationException("Latitude value should be between -90 and 90");
        if (longitude is < -180 or > 180) throw new DomainViolationException("Longitude value should be between -180 and 180");
        Latitude = latitude;
        Longitude = longitude;
    }

    public override string ToString() => $"({Latitude}, {Longitude})";
}
