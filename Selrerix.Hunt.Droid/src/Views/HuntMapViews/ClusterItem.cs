/*
 * Java-backed map point that the clustering library groups and draws, carrying an integer Id that
 * HuntsMapFragment matches against a hunt marker's MarkerId to find the hunt behind a tapped
 * marker.
 */
using System;
using Android.Gms.Maps.Model;
using Android.Gms.Maps.Utils.Clustering;
using Android.Runtime;
using Java.Interop;

namespace Selrerix.Hunt.Droid.Views.HuntMapViews
{
    public class ClusterItem : Java.Lang.Object, IClusterItem
    {
        public ClusterItem(int id, double lat, double lng)
        {
            Id = id;
            Position = new LatLng(lat, lng);
        }

        /// <summary>
        /// Constructor the Xamarin runtime uses to wrap an existing Java instance; it leaves Id and
        /// Position unset.
        /// </summary>
        public ClusterItem(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public int Id { get; set; }
        
        public LatLng Position { get; set; }
        
        public string Snippet { get; set; }
        
        public string Title { get; set; }
    }
}
