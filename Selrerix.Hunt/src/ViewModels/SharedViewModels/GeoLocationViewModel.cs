/*
 * Wraps a latitude and longitude pair for views and converts it to and from the GeoLocation model.
 */
using System;
using Selrerix.Hunt.Models;

namespace Selrerix.Hunt.ViewModels.SharedViewModels
{
    public class GeoLocationViewModel
    {
        public GeoLocationViewModel(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }
        public GeoLocationViewModel(GeoLocation location)
        {
            Latitude = location.Latitude;
            Longitude = location.Longitude;
        }

        public double Latitude { get; private set; }

        public double Longitude { get; private set; }

        /// <summary>
        /// Returns a new GeoLocation each time, so changes to the returned object do not affect
        /// this view model.
        /// </summary>
        public GeoLocation GetLocation() => new GeoLocation(Latitude, Longitude);

        /// <summary>
        /// Counts as empty only when both coordinates are exactly zero, so a real point at latitude
        /// 0 and longitude 0 is also treated as empty.
        /// </summary>
        public Boolean IsEmpty
        {
            get => Latitude == 0 && Longitude == 0;
        }
    }
}
