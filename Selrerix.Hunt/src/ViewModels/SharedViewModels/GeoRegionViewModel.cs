/*
 * Represents a map region by its top-left and bottom-right corners as GeoLocationViewModel
 * instances. Construction from locations and the empty region are both delegated to the GeoRegion
 * model and then wrapped.
 */
using System;
using System.Linq;
using Selrerix.Hunt.Models;

namespace Selrerix.Hunt.ViewModels.SharedViewModels
{
    public class GeoRegionViewModel
    {
        public GeoRegionViewModel(GeoLocationViewModel topLeft, GeoLocationViewModel bottomRight)
        {
            TopLeft = topLeft;
            BottomRight = bottomRight;
        }

        public GeoRegionViewModel(GeoRegion region)
        {
            TopLeft = new GeoLocationViewModel(region.TopLeft);
            BottomRight = new GeoLocationViewModel(region.BottomRight);
        }

        public GeoLocationViewModel TopLeft { get; private set; }

        public GeoLocationViewModel BottomRight { get; private set; }

        /// <summary>
        /// The region is empty only when both corners are at exactly zero on both coordinates.
        /// </summary>
        public Boolean IsEmpty
        {
            get => TopLeft.IsEmpty && BottomRight.IsEmpty;
        }

        /// <summary>
        /// Bounding the locations is left to GeoRegion.FromLocations; this only wraps its result.
        /// </summary>
        public static GeoRegionViewModel FromLocations(params GeoLocation[] locations)
        { 
            return new GeoRegionViewModel(GeoRegion.FromLocations(locations));
        }

        /// <summary>
        /// Converts each view model to a GeoLocation first, so both overloads reach the same region
        /// calculation.
        /// </summary>
        public static GeoRegionViewModel FromLocations(params GeoLocationViewModel[] locations)
        { 
            return new GeoRegionViewModel(GeoRegion.FromLocations(locations.Select(x => new GeoLocation(x.Latitude, x.Longitude)).ToArray()));
        }

        /// <summary>
        /// Builds a new instance from GeoRegion.Empty on every access, so callers never share one
        /// object.
        /// </summary>
        public static GeoRegionViewModel Empty
        {
            get => new GeoRegionViewModel(GeoRegion.Empty);
        }
    }
}
