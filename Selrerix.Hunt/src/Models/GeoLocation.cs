/*
 * Immutable latitude/longitude pair with value equality on both coordinates; the point (0, 0)
 * doubles as the empty location.
 */
using System;

namespace Selrerix.Hunt.Models
{
    public class GeoLocation : IEquatable<GeoLocation>
    {
        public GeoLocation(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public GeoLocation(decimal latitude, decimal longitude)
        {
            // Decimal coordinates are converted to double, so later equality compares the
            // converted values.
            Latitude = Convert.ToDouble(latitude);
            Longitude = Convert.ToDouble(longitude);
        }

        public double Latitude { get; private set; }

        public double Longitude { get; private set; }

        public bool IsEmpty => Latitude == 0 && Longitude == 0;

        /// <summary>
        /// Exact double comparison; a null other lifts to null and compares false.
        /// </summary>
        public bool Equals(GeoLocation other) => Latitude == other?.Latitude && Longitude == other?.Longitude;
    }
}
