using System;

namespace Selrerix
{
    /// <summary>
    /// Convert functions between miles <-> degrees and back again
    /// </summary>
    public static class SelrerixConvert
    {
        /// <summary>
        /// The Earth's mean radius in kilometers
        /// </summary>
        public const double      EarthRadiusInKms = 6371;

        /// <summary>
        /// The Earth's mean radius in miles
        /// </summary>
        public const double      EarthRadiusInMiles = 3960;

        /// <summary>
        /// Conversion factor radians to degrees
        /// </summary>
        public const double DegreesInRadian = 57.29577951308232;

        /// <summary>
        /// Conversion factor degrees to radians
        /// </summary>
        public const double RadiansInDegree = 0.017453292519943295;

        /// <summary>
        /// Convert kilometres to latitude degrees
        /// </summary>
        /// <param name="kms">kilometres</param>
        /// <returns>latitude degrees</returns>
        public static double KilometresToLatitudeDegrees(double kms)
            => DistanceToLatitudeDegrees(kms, EarthRadiusInKms);

        /// <summary>
        /// Convert miles to latitude degrees
        /// </summary>
        /// <param name="miles">miles</param>
        /// <returns>latitude degrees</returns>
        public static double MilesToLatitudeDegrees(double miles)
            => DistanceToLatitudeDegrees(miles, EarthRadiusInMiles);

        /// <summary>
        /// Convert kilometres to longitude degrees
        /// </summary>
        /// <param name="kms">kilometres</param>
        /// <param name="atLatitude">latitude</param>
        /// <returns>longitude degrees</returns>
        public static double KilometresToLongitudeDegrees(double kms, double atLatitude)
            => DistanceToLongitudeDegrees(kms, atLatitude, EarthRadiusInKms);

        /// <summary>
        /// Convert miles to longitude degrees
        /// </summary>
        /// <param name="miles">miles</param>
        /// <param name="atLatitude">latitude</param>
        /// <returns>longitude degrees</returns>
        public static double MilesToLongitudeDegrees(double miles, double atLatitude)
            => DistanceToLongitudeDegrees(miles, atLatitude, EarthRadiusInMiles);

        /// <summary>
        /// The circle of latitude has radius R·cos(lat), so longitude degrees grow toward the
        /// poles. Example: 111.19 km at 60° with R 6371 gives r 3185.5 and about 2 degrees. At ±90°
        /// the cosine is near zero and the result becomes huge.
        /// </summary>
        public static double DistanceToLongitudeDegrees(double distance, double atLatitudeDegree, double earthRadius)
        {
            double r = earthRadius * Math.Cos(atLatitudeDegree * RadiansInDegree);
            return distance/r * DegreesInRadian;
        }

        /// <summary>
        /// Degrees are arc length over radius, converted from radians. Example: 6371 km over 6371
        /// gives 1 radian, about 57.30 degrees; 100 km gives about 0.899 degrees.
        /// </summary>
        public static double DistanceToLatitudeDegrees(double distance, double earthRadius)
            => distance/earthRadius * DegreesInRadian;
    }
}
