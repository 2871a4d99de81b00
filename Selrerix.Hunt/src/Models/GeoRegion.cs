/*
 * Axis-aligned map rectangle stored as its north-west and south-east corners. FromLocations builds
 * the smallest such rectangle around a set of points, and Empty, with both corners at (0, 0),
 * stands in when there are none.
 */
using System;
using System.Linq;
using Selrerix.ExternalTypeExtensions;

namespace Selrerix.Hunt.Models
{
    public class GeoRegion : IEquatable<GeoRegion>
    {
        public GeoRegion(GeoLocation topLeft, GeoLocation bottomRight)
        {
            TopLeft = topLeft;
            BottomRight = bottomRight;
        }

        public GeoLocation TopLeft { get; set; }

        public GeoLocation BottomRight { get; set; }

        public bool IsEmpty => TopLeft.IsEmpty && BottomRight.IsEmpty;

        /// <summary>
        /// TopLeft takes the largest latitude and smallest longitude, BottomRight the reverse.
        /// Example: (10, 20) and (5, 30) give TopLeft (10, 20) and BottomRight (5, 30).
        /// </summary>
        public static GeoRegion FromLocations(params GeoLocation[] locations)
        {
            if (locations.IsEmpty())
            {
                return Empty;
            }

            var topLeft = new GeoLocation(
                locations.Max(x => x.Latitude),
                locations.Min(x => x.Longitude)
            );

            var bottomRight = new GeoLocation(
                locations.Min(x => x.Latitude),
                locations.Max(x => x.Longitude)
            );

            return new GeoRegion(topLeft, bottomRight);
        }

        public bool Equals(GeoRegion other)
        {
            if (other == null)
            {
                return false;
            }

            // A null corner on either side makes the result false.
            return TopLeft?.Equals(other.TopLeft) == true && BottomRight?.Equals(other.BottomRight) == true;
        }

        /// <summary>
        /// Returns a new instance on every read, so compare with IsEmpty or Equals rather than by
        /// reference.
        /// </summary>
        public static GeoRegion Empty => new GeoRegion(new GeoLocation(0.0, 0.0), new GeoLocation(0.0, 0.0));
    }
}
