/*
 * Builds Google Maps coordinates, and builds bounds from a lower-right and an upper-left corner.
 */
using Android.Gms.Maps.Model;

namespace Selrerix.Mobile.Droid.Infrastructure
{
    public static class LocationHelper
    {
        public static LatLng LatLng(double latitude, double longitude)
        {
            return new LatLng(latitude, longitude);
        }

        public static LatLngBounds LatLngBounds(LatLng lowerRightCorner, LatLng upperLeftCorner)
        {
            // Derives the south-west and north-east corners. For example, lower-right (10, 20) and
            // upper-left (30, 5) give (10, 5) and (30, 20).
            var lowerLeftCorner = new LatLng(lowerRightCorner.Latitude, upperLeftCorner.Longitude);
            var upperRightCorner = new LatLng(upperLeftCorner.Latitude, lowerRightCorner.Longitude);

            return new LatLngBounds(lowerLeftCorner, upperRightCorner);
        }
    }
}
