/*
 * Controls how the clustering library draws markers. Single items get a fixed marker bitmap, and
 * clusters get an icon built from an inflated layout that shows the cluster's item count. Both
 * marker bitmaps are decoded once in the constructor and exposed, so HuntsMapFragment can swap a
 * tapped marker between the normal and the selected image.
 */
using System;
using Android.Animation;
using Android.App;
using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Gms.Maps.Utils.Clustering;
using Android.Gms.Maps.Utils.Clustering.View;
using Android.Gms.Maps.Utils.UI;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using AndroidX.Core.Content;
using Selrerix.ExternalTypeExtensions;
using Java.Lang;

namespace Selrerix.Hunt.Droid.Views.HuntMapViews
{
    public class ClusterRenderer : DefaultClusterRenderer
    {
        private readonly Activity _context;
        private Bitmap _marker;
        private Bitmap _selectedMarker;

        private readonly IconGenerator _clusterIconGenerator;

        public ClusterRenderer(Activity context, GoogleMap map, ClusterManager clusterManager) : base(context, map,
            clusterManager)
        {
            _context = context;
            _marker = BitmapFactory.DecodeResource(_context.Resources, Resource.Mipmap.home_map_marker);
            _selectedMarker = BitmapFactory.DecodeResource(_context.Resources,
                Resource.Mipmap.home_map_marker_selected);
            
            // The cluster layout is inflated without a parent and becomes the icon generator's
            // content. Clearing the background leaves only the layout's own drawing in the icon.
            var multiView = context.LayoutInflater.Inflate(Resource.Layout.view_marker_cluster, null);
            _clusterIconGenerator = new IconGenerator(context);
            _clusterIconGenerator.SetContentView(multiView);
            _clusterIconGenerator.SetBackground(null);
        }

        public Bitmap Marker => _marker;

        public Bitmap SelectedMarker => _selectedMarker;
        
        protected override void OnBeforeClusterItemRendered(Java.Lang.Object p0, MarkerOptions markerOptions)
        {
            // Every single item is drawn with the normal bitmap, so a marker that clustering
            // re-renders shows as unselected again.
            markerOptions.SetIcon(BitmapDescriptorFactory.FromBitmap(_marker));
        }

        protected override void OnBeforeClusterRendered(ICluster p0, MarkerOptions markerOptions)
        {
            // The icon text is the item count; for example, a cluster of 12 hunts shows "12".
            var size = p0.Size.ToString();
            var icon = _clusterIconGenerator.MakeIcon(size);
            
            markerOptions.SetIcon(BitmapDescriptorFactory.FromBitmap(icon));
        }
    }
}
