/*
 * Converts ground distances into degrees of latitude or longitude on a spherical Earth model, in
 * kilometres or miles. The unit-specific methods only choose a radius and delegate to the two
 * general methods. Those divide the distance by the relevant radius to get radians and then scale
 * the result to degrees.
 */
using System;

namespace Selrerix.Mobile.Infrastructure
{
    public static class CoordinatesConverter
    {
        public const double EarthRadiusInKms = 6371;
        public const double EarthRadiusInMiles = 3960;

        public const double DegreesInRadian = 180/Math.PI;
        public const double RadiansInDegree = Math.PI / 180;

        public static double KilometresToLatitudeDegrees(double kms)
        {
            return DistanceToLatitudeDegrees(kms, EarthRadiusInKms);
        }

        public static double MilesToLatitudeDegrees(double miles)
        {
            return DistanceToLatitudeDegrees(miles, EarthRadiusInMiles);
        }

        public static double KilometresToLongitudeDegrees(double kms, double atLatitude)
        {
            return DistanceToLongitudeDegrees(kms, atLatitude, EarthRadiusInKms);
        }

        public static double MilesToLongitudeDegrees(double miles, double atLatitude)
        {
            return DistanceToLongitudeDegrees(miles, atLatitude, EarthRadiusInMiles);
        }

        public static double DistanceToLongitudeDegrees(double distance, double atLatitudeDegree, double earthRadius)
        {
            // A parallel's radius shrinks with the cosine of latitude, so the same distance spans
            // more longitude nearer the poles. For example, 111.2 km at 60° uses a radius of
            // 6371·0.5 = 3185.5 and gives about 2.0°. Near ±90° the cosine approaches zero and the
            // result grows without bound.
            var radiusAtLatitude = earthRadius * Math.Cos(atLatitudeDegree * RadiansInDegree);
            return distance / radiusAtLatitude * DegreesInRadian;
        }

        public static double DistanceToLatitudeDegrees(double distance, double earthRadius)
        {
            // Example: 111.2 km / 6371 ≈ 0.01745 rad, which scales to about 1.0°.
            return distance / earthRadius * DegreesInRadian;
        }
    }
}
