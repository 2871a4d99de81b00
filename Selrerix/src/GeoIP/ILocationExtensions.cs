/*
 * Computes the great-circle distance between two locations using the spherical law of cosines,
 * scaled by an Earth radius chosen by unit. DistanceTo converts the decimal-typed coordinates to
 * double, hands them to Distance, and converts the result back to decimal.
 */
using System;

namespace Selrerix.GeoIP;

public static class ILocationExtensions
{
    private const double _radiusEarthMiles = 3959.0d;
    private const double _radiusEarthNauticalMiles = 3440.0d;
    private const double _radiusEarthKilometers = 6371.0d;
    /// <summary>
    /// Multiplier that converts degrees to radians, equal to pi divided by 180.
    /// </summary>
    private const double _toRad = 0.017453292519943295d;

    public static decimal? DistanceTo(this ILocation from, ILocation to, DistanceUnits units = DistanceUnits.Kilometers)
    {
        // A missing location yields null rather than a distance.
        if (from == null || to == null)
            return null;

        double distance = Distance(
        Convert.ToDouble(from.Latitude),
        Convert.ToDouble(from.Longitude),
        Convert.ToDouble(to.Latitude),
        Convert.ToDouble(to.Longitude),
        units);

        return Convert.ToDecimal(distance);
    }

    private static double Distance(double lat1, double lon1, double lat2, double lon2, DistanceUnits units = DistanceUnits.Kilometers)
    {
        var lat1InRad = lat1 * _toRad;
        var lat2InRad = lat2 * _toRad;
        var lon1InRad = lon1 * _toRad;
        var lon2InRad = lon2 * _toRad;

        var distance = Math.Acos(Math.Sin(lat1InRad) * Math.Sin(lat2InRad) + Math.Cos(lat1InRad) * Math.Cos(lat2InRad) * Math.Cos(lon2InRad - lon1InRad));

        // Rounding can push the cosine sum slightly above 1 for identical or very close points, so
        // Acos returns NaN; this is treated as zero distance.
        if (double.IsNaN(distance))
            distance = 0;

        // Any unit not listed skips scaling and returns the central angle in radians.
        switch (units)
        {
            case DistanceUnits.Kilometers:
                distance *= _radiusEarthKilometers;
                break;
            case DistanceUnits.Miles:
                distance *= _radiusEarthMiles;
                break;
            case DistanceUnits.NauticalMiles:
                distance *= _radiusEarthNauticalMiles;
                break;
        }

        return distance;
    }
}
