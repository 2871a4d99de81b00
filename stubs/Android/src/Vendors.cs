// Stand-in for the vendor bindings the app uses (Material, Play services maps/clustering/sign-in/tasks, ExoPlayer, Firebase, Facebook, Glide, Pinview, RangeSlider, PhotoView, CircleImageView, the Java side of the SegmentView binding, AndroidX Biometric, Keystore): plain objects that keep state and answer as the device would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Google.Android.Material.Badge
{
    public sealed class BadgeDrawable : Drawable
    {
        public bool IsVisible { get; private set; }
        public int Number { get; set; }
        public int BackgroundColor { get; set; }
        public int BadgeTextColor { get; set; }
        public int VerticalOffset { get; set; }
        public void SetVisible(bool visible) => IsVisible = visible;
    }
}

namespace Google.Android.Material.Navigation
{
    public class NavigationBarView : FrameLayout
    {
        readonly Dictionary<int, Badge.BadgeDrawable> _badges = new();
        int _selected;
        public NavigationBarView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Menu Menu { get; } = new();
        public ColorStateList ItemIconTintList { get; set; }
        public ColorStateList ItemTextColor { get; set; }
        public ColorStateList ItemRippleColor { get; set; }
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public void InflateMenu(int resId) => new MenuInflater(Context).Inflate(resId, Menu);
        public Badge.BadgeDrawable GetOrCreateBadge(int menuItemId) => _badges.TryGetValue(menuItemId, out var b) ? b : _badges[menuItemId] = new Badge.BadgeDrawable();
        public Badge.BadgeDrawable GetBadge(int menuItemId) => _badges.GetValueOrDefault(menuItemId);
        /// <summary>Setting it is a tap on that tab: listeners hear it and it becomes the selected one.</summary>
        public int SelectedItemId
        {
            get => _selected;
            set
            {
                if (Menu.FindItem(value) is not IMenuItem item) return;
                var e = new ItemSelectedEventArgs(true, item);
                ItemSelected?.Invoke(this, e);
                // ItemSelected fires here even when the tab is already selected, while Material's
                // NavigationBarView sends that case to its reselected listener instead when one is
                // set.
                if (e.Handled) _selected = value;
            }
        }
        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(bool handled, IMenuItem item) { Handled = handled; Item = item; }
            public bool Handled { get; set; }
            public IMenuItem Item { get; }
        }
    }
}

namespace Google.Android.Material.BottomNavigation
{
    public class BottomNavigationView : Navigation.NavigationBarView
    {
        public BottomNavigationView(Context context) : base(context, null) { }
        public BottomNavigationView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace Google.Android.Material.AppBar
{
    public class AppBarLayout : LinearLayout
    {
        readonly List<IOnOffsetChangedListener> _listeners = new();
        public AppBarLayout(Context context) : base(context) { }
        public AppBarLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>
        /// The whole bar height counts as scrollable here, while in Material only the children that
        /// have scroll flags add to the total scroll range.
        /// </summary>
        public int TotalScrollRange => Height;
        public void AddOnOffsetChangedListener(IOnOffsetChangedListener listener) => _listeners.Add(listener);
        public void RemoveOnOffsetChangedListener(IOnOffsetChangedListener listener) => _listeners.Remove(listener);
        /// <summary>The bar scrolled to this offset (0 = expanded, -TotalScrollRange = collapsed).</summary>
        public void SetOffset(int verticalOffset) { foreach (var l in _listeners.ToList()) l.OnOffsetChanged(this, verticalOffset); }
        public interface IOnOffsetChangedListener : IJavaObject { void OnOffsetChanged(AppBarLayout appBarLayout, int verticalOffset); }
    }
}

namespace Google.Android.Material.Tabs
{
    public class TabLayout : HorizontalScrollView
    {
        public TabLayout(Context context) : base(context) { }
        public TabLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace Google.Android.Material.Shape
{
    public class MaterialShapeDrawable : Drawable { }
}

namespace Google.Android.Material.Dialog
{
    public class MaterialAlertDialogBuilder : AndroidX.AppCompat.App.AlertDialog.Builder
    {
        public MaterialAlertDialogBuilder(Context context) : base(context) { }
        public MaterialAlertDialogBuilder(Context context, int overrideThemeResId) : base(context, overrideThemeResId) { }
    }
}

namespace Google.Android.Material.BottomSheet
{
    public class BottomSheetBehavior : Java.Lang.Object
    {
        public const int StateDragging = 1, StateSettling = 2, StateExpanded = 3, StateCollapsed = 4, StateHidden = 5, StateHalfExpanded = 6;
        /// <summary>
        /// Setting State only stores the value: no settling, no state callbacks, and StateHidden
        /// does not dismiss the BottomSheetDialog as it does in Material.
        /// </summary>
        public int State { get; set; } = StateCollapsed;
        public bool FitToContents { get; set; } = true;
        /// <summary>
        /// PeekHeight starts at 0 here, while Material's default is PEEK_HEIGHT_AUTO (-1).
        /// </summary>
        public int PeekHeight { get; set; }
        public bool Hideable { get; set; } = true;
        public bool SkipCollapsed { get; set; }
        public bool Draggable { get; set; } = true;
    }

    /// <summary>The content goes into a design_bottom_sheet frame inside a container frame, as in Material.</summary>
    public class BottomSheetDialog : AndroidX.AppCompat.App.AppCompatDialog
    {
        public BottomSheetDialog(Context context) : this(context, 0) { }
        public BottomSheetDialog(Context context, int theme) : base(context, theme) { }
        public BottomSheetBehavior Behavior { get; } = new();
        public override void SetContentView(View view)
        {
            var container = new FrameLayout(Context) { Id = ResourceIdManager.Get("id", "container") };
            var sheet = new FrameLayout(Context) { Id = ResourceIdManager.Get("id", "design_bottom_sheet"), LayoutParameters = new FrameLayout.LayoutParams(-1, -2) };
            container.AddView(sheet);
            sheet.AddView(view);
            base.SetContentView(container);
        }
    }

    public class BottomSheetDialogFragment : AndroidX.Fragment.App.DialogFragment
    {
        public BottomSheetDialogFragment() { }
        protected BottomSheetDialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public override global::Android.App.Dialog OnCreateDialog(Bundle savedInstanceState) => new BottomSheetDialog(RequireContext(), Theme);
    }
}

namespace Android.Gms.Tasks
{
    public interface IOnSuccessListener : IJavaObject { void OnSuccess(Java.Lang.Object result); }
    public interface IOnFailureListener : IJavaObject { void OnFailure(Java.Lang.Exception e); }

    /// <summary>A finished task: listeners hear its result (or failure) on the main queue.</summary>
    public class Task : Java.Lang.Object
    {
        internal Task(Java.Lang.Object result, Java.Lang.Exception error = null) { Result = result; Exception = error; }
        public Java.Lang.Object Result { get; }
        public Java.Lang.Exception Exception { get; }
        public bool IsSuccessful => Exception == null;
        public Task AddOnSuccessListener(IOnSuccessListener listener) { if (IsSuccessful) Device.Post(() => listener.OnSuccess(Result)); return this; }
        public Task AddOnFailureListener(IOnFailureListener listener) { if (!IsSuccessful) Device.Post(() => listener.OnFailure(Exception)); return this; }
    }
}

namespace Android.Gms.Common.Apis
{
    public static class CommonStatusCodes { public const int Success = 0, Error = 13, Canceled = 16; }
    public class ApiException : Java.Lang.Exception
    {
        public ApiException(int statusCode) : base($"{statusCode}: ") { StatusCode = statusCode; }
        public int StatusCode { get; }
    }
}

namespace Android.Gms.Auth.Api.Identity
{
    using Android.Gms.Tasks;

    /// <summary>Google one-tap sign-in: the account picker answers with Device.GoogleIdToken, or is cancelled when that is null.</summary>
    public static class Identity
    {
        public static ISignInClient GetSignInClient(Context context) => new SignInClient();
        sealed class SignInClient : Java.Lang.Object, ISignInClient
        {
            /// <summary>
            /// The request's options are ignored and the call always succeeds, while Google's
            /// beginSignIn fails with an ApiException when no account matches.
            /// </summary>
            public Task BeginSignIn(BeginSignInRequest request) => new(new BeginSignInResult());
            public SignInCredential GetSignInCredentialFromIntent(Intent data) =>
                data?.GetStringExtra("google_id_token") is string token ? new SignInCredential(token) : throw new Common.Apis.ApiException(Common.Apis.CommonStatusCodes.Canceled);
            public Task SignOut() => new(null);
        }
    }
    public interface ISignInClient : IJavaObject
    {
        Task BeginSignIn(BeginSignInRequest request);
        SignInCredential GetSignInCredentialFromIntent(Intent data);
        Task SignOut();
    }
    public sealed class SignInCredential : Java.Lang.Object
    {
        internal SignInCredential(string token) { GoogleIdToken = token; }
        public string GoogleIdToken { get; }
    }
    public sealed class BeginSignInResult : Java.Lang.Object
    {
        public PendingIntent PendingIntent { get; } = PendingIntent.ForResult(() =>
            Device.GoogleIdToken is string t ? (Result.Ok, new Intent().PutExtra("google_id_token", t)) : (Result.Canceled, null));
    }
    public sealed class BeginSignInRequest : Java.Lang.Object
    {
        public static Builder InvokeBuilder() => new();
        /// <summary>
        /// Every option set through these builders is ignored; Build returns an empty request.
        /// </summary>
        public sealed class Builder : Java.Lang.Object
        {
            public Builder SetPasswordRequestOptions(PasswordRequestOptions options) => this;
            public Builder SetGoogleIdTokenRequestOptions(GoogleIdTokenRequestOptions options) => this;
            public Builder SetAutoSelectEnabled(bool enabled) => this;
            public BeginSignInRequest Build() => new();
        }
        public sealed class PasswordRequestOptions : Java.Lang.Object
        {
            public static Builder InvokeBuilder() => new();
            public sealed class Builder : Java.Lang.Object
            {
                public Builder SetSupported(bool supported) => this;
                public PasswordRequestOptions Build() => new();
            }
        }
        public sealed class GoogleIdTokenRequestOptions : Java.Lang.Object
        {
            public static Builder InvokeBuilder() => new();
            public sealed class Builder : Java.Lang.Object
            {
                public Builder SetSupported(bool supported) => this;
                public Builder SetServerClientId(string serverClientId) => this;
                public Builder SetFilterByAuthorizedAccounts(bool filter) => this;
                public GoogleIdTokenRequestOptions Build() => new();
            }
        }
    }
}

namespace Android.Gms.Maps.Model
{
    public sealed class LatLng : Java.Lang.Object
    {
        /// <summary>
        /// Values are stored as given, while the Maps SDK clamps latitude to -90..90 and wraps
        /// longitude into -180..180.
        /// </summary>
        public LatLng(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }
        public double Latitude { get; }
        public double Longitude { get; }
        public override string ToString() => $"lat/lng: ({Latitude},{Longitude})";
    }
    public sealed class LatLngBounds : Java.Lang.Object
    {
        /// <summary>
        /// No corner check is made, while the Maps SDK throws when the southwest latitude lies
        /// north of the northeast one.
        /// </summary>
        public LatLngBounds(LatLng southwest, LatLng northeast) { Southwest = southwest; Northeast = northeast; }
        public LatLng Southwest { get; }
        public LatLng Northeast { get; }
        /// <summary>
        /// Center is a plain average of the corners, while the Maps SDK handles bounds that cross
        /// the 180th meridian (southwest longitude greater than northeast).
        /// </summary>
        public LatLng Center => new((Southwest.Latitude + Northeast.Latitude) / 2, (Southwest.Longitude + Northeast.Longitude) / 2);
    }
    public sealed class BitmapDescriptor : Java.Lang.Object
    {
        internal BitmapDescriptor(Bitmap bitmap) { Bitmap = bitmap; }
        public Bitmap Bitmap { get; }
    }
    public static class BitmapDescriptorFactory
    {
        public static BitmapDescriptor FromBitmap(Bitmap image) => new(image);
    }
    public class MarkerOptions : Java.Lang.Object
    {
        public LatLng Position { get; private set; }
        public string Title { get; private set; }
        public BitmapDescriptor Icon { get; private set; }
        public MarkerOptions SetPosition(LatLng latlng) { Position = latlng; return this; }
        public MarkerOptions SetTitle(string title) { Title = title; return this; }
        public MarkerOptions SetIcon(BitmapDescriptor icon) { Icon = icon; return this; }
    }
    public sealed class Marker : Java.Lang.Object
    {
        internal Marker(MarkerOptions o) { Position = o.Position; Title = o.Title; Icon = o.Icon; }
        public LatLng Position { get; }
        public string Title { get; }
        public BitmapDescriptor Icon { get; private set; }
        public void SetIcon(BitmapDescriptor icon) => Icon = icon;
    }
    public sealed class CameraPosition : Java.Lang.Object
    {
        internal CameraPosition(LatLng target, float zoom) { Target = target; Zoom = zoom; }
        public LatLng Target { get; }
        public float Zoom { get; }
    }
}

namespace Android.Gms.Maps
{
    public interface IOnMapReadyCallback : IJavaObject { void OnMapReady(GoogleMap googleMap); }

    public sealed class CameraUpdate : Java.Lang.Object
    {
        internal Func<CameraPosition, CameraPosition> Apply;
    }
    public static class CameraUpdateFactory
    {
        public static CameraUpdate NewLatLngZoom(LatLng latLng, float zoom) => new() { Apply = _ => new CameraPosition(latLng, zoom) };
        public static CameraUpdate NewLatLng(LatLng latLng) => new() { Apply = c => new CameraPosition(latLng, c.Zoom) };
        /// <summary>
        /// The map is taken as 1080 by 1080 pixels, while the Maps SDK uses the size of the
        /// laid-out map view.
        /// </summary>
        public static CameraUpdate NewLatLngBounds(LatLngBounds bounds, int padding) => NewLatLngBounds(bounds, 1080, 1080, padding);
        /// <summary>Centres on the bounds at the zoom where their larger side fills the given pixels (256 px world at zoom 0).</summary>
        public static CameraUpdate NewLatLngBounds(LatLngBounds bounds, int width, int height, int padding) => new()
        {
            Apply = _ =>
            {
                // Latitude span counts double and no Mercator projection is applied, so the zoom
                // only approximates the SDK's. For example, a 10° longitude by 2° latitude box
                // gives span max(10, 4) = 10, and with 1080 px and no padding log2(360·1080/2560)
                // ≈ 7.25.
                var span = Math.Max(Math.Abs(bounds.Northeast.Longitude - bounds.Southwest.Longitude), Math.Abs(bounds.Northeast.Latitude - bounds.Southwest.Latitude) * 2);
                var zoom = span <= 0 ? 21 : Math.Clamp(Math.Log2(360 * Math.Max(1, Math.Min(width, height) - 2 * padding) / (256 * span)), 2, 21);
                return new CameraPosition(bounds.Center, (float)zoom);
            }
        };
    }

    public sealed class UiSettings : Java.Lang.Object
    {
        public bool ZoomControlsEnabled { get; set; }
        public bool MyLocationButtonEnabled { get; set; } = true;
    }

    /// <summary>A map without tiles: it keeps its markers and camera; a tap on a marker raises MarkerClick.</summary>
    public sealed class GoogleMap : Java.Lang.Object
    {
        readonly List<Marker> _markers = new();
        IOnCameraIdleListener _idle;
        public CameraPosition CameraPosition { get; private set; } = new(new LatLng(0, 0), 2);
        public UiSettings UiSettings { get; } = new();
        public bool MyLocationEnabled { get; set; }
        public IReadOnlyList<Marker> Markers => _markers;
        public Rect Padding { get; } = new();
        public event EventHandler<MarkerClickEventArgs> MarkerClick;
        public Marker AddMarker(MarkerOptions options) { var m = new Marker(options); _markers.Add(m); return m; }
        public void Clear() => _markers.Clear();
        internal void Remove(Marker m) => _markers.Remove(m);
        /// <summary>
        /// The camera jumps at once and the idle listener runs synchronously inside this call,
        /// while the Maps SDK reports idle later on the main thread after the move ends.
        /// </summary>
        public void MoveCamera(CameraUpdate update) { CameraPosition = update.Apply(CameraPosition); _idle?.OnCameraIdle(); }
        /// <summary>
        /// No animation is run; this is the same immediate jump as MoveCamera.
        /// </summary>
        public void AnimateCamera(CameraUpdate update) => MoveCamera(update);
        public void SetPadding(int left, int top, int right, int bottom) => Padding.Set(left, top, right, bottom);
        public void SetOnCameraIdleListener(IOnCameraIdleListener listener) => _idle = listener;
        /// <summary>A tap on a marker.</summary>
        public bool ClickMarker(Marker marker)
        {
            var e = new MarkerClickEventArgs(true, marker);
            MarkerClick?.Invoke(this, e);
            return e.Handled;
        }
        public interface IOnCameraIdleListener : IJavaObject { void OnCameraIdle(); }
        public class MarkerClickEventArgs : EventArgs
        {
            public MarkerClickEventArgs(bool handled, Marker marker) { Handled = handled; Marker = marker; }
            public bool Handled { get; set; }
            public Marker Marker { get; }
        }
    }

    /// <summary>Shows no tiles; hands its GoogleMap to GetMapAsync callers once the fragment is resumed.</summary>
    public class SupportMapFragment : AndroidX.Fragment.App.Fragment
    {
        readonly List<IOnMapReadyCallback> _waiting = new();
        public GoogleMap Map { get; } = new();
        public static SupportMapFragment NewInstance() => new();
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => new FrameLayout(inflater.Context);
        public void GetMapAsync(IOnMapReadyCallback callback)
        {
            _waiting.Add(callback);
            if (IsResumed) Deliver();
        }
        public override void OnResume() { base.OnResume(); Deliver(); }
        void Deliver()
        {
            var all = _waiting.ToList();
            _waiting.Clear();
            foreach (var c in all) c.OnMapReady(Map);
        }
    }
}

namespace Android.Gms.Maps.Utils.Clustering
{
    using Android.Gms.Maps.Utils.Clustering.View;

    public interface IClusterItem : IJavaObject
    {
        LatLng Position { get; }
        string Title { get; }
        string Snippet { get; }
    }
    public interface ICluster : IJavaObject
    {
        LatLng Position { get; }
        ICollection<Java.Lang.Object> Items { get; }
        int Size { get; }
    }

    /// <summary>Groups items that fall in one grid cell at the camera's zoom (4 or more make a cluster) and lets the renderer draw them.</summary>
    public class ClusterManager : Java.Lang.Object, GoogleMap.IOnCameraIdleListener
    {
        readonly GoogleMap _map;
        readonly List<IClusterItem> _items = new();
        float _renderedZoom = -1;
        public ClusterManager(Context context, GoogleMap map) { _map = map; Renderer = new DefaultClusterRenderer(context, map, this); }
        public DefaultClusterRenderer Renderer { get; set; }
        public int MinClusterSize { get; set; } = 4;
        public void AddItems(IEnumerable<IClusterItem> items) => _items.AddRange(items);
        public void AddItem(IClusterItem item) => _items.Add(item);
        public void ClearItems() => _items.Clear();
        /// <summary>
        /// Only a change in the whole-number part of the zoom re-clusters (10.2 to 10.8 does not),
        /// while the utility library's ClusterManager re-clusters on any zoom change.
        /// </summary>
        public void OnCameraIdle() { if ((int)_map.CameraPosition.Zoom != (int)_renderedZoom) Cluster(); }
        public void Cluster()
        {
            _renderedZoom = _map.CameraPosition.Zoom;
            // Cells are a fixed number of degrees, halving with each zoom level. At zoom 10.7 the
            // floor is 10, so a cell is 100/1024 ≈ 0.098°. The library groups items by on-screen
            // distance instead, and it clusters on a background task, while here rendering happens
            // inside this call.
            var cell = 100.0 / Math.Pow(2, Math.Floor(_renderedZoom));
            var groups = _items.GroupBy(i => (Math.Floor(i.Position.Latitude / cell), Math.Floor(i.Position.Longitude / cell))).ToList();
            Renderer.Render(groups.Select(g => g.ToList()).ToList(), MinClusterSize);
        }
    }
}

namespace Android.Gms.Maps.Utils.Clustering.View
{
    public class DefaultClusterRenderer : Java.Lang.Object
    {
        readonly GoogleMap _map;
        readonly Dictionary<Marker, IClusterItem> _itemMarkers = new();
        readonly Dictionary<Marker, ICluster> _clusterMarkers = new();
        public DefaultClusterRenderer(Context context, GoogleMap map, ClusterManager clusterManager) { _map = map; }
        public ICluster GetCluster(Marker marker) => marker != null && _clusterMarkers.TryGetValue(marker, out var c) ? c : null;
        public Java.Lang.Object GetClusterItem(Marker marker) => marker != null && _itemMarkers.TryGetValue(marker, out var i) ? (Java.Lang.Object)i : null;
        protected virtual void OnBeforeClusterItemRendered(Java.Lang.Object item, MarkerOptions markerOptions) { }
        protected virtual void OnBeforeClusterRendered(ICluster cluster, MarkerOptions markerOptions) { }
        internal void Render(List<List<IClusterItem>> groups, int minClusterSize)
        {
            foreach (var m in _itemMarkers.Keys.Concat(_clusterMarkers.Keys).ToList()) _map.Remove(m);
            _itemMarkers.Clear(); _clusterMarkers.Clear();
            foreach (var g in groups)
            {
                if (g.Count >= minClusterSize)
                {
                    var cluster = new StaticCluster(g);
                    var o = new MarkerOptions().SetPosition(cluster.Position);
                    OnBeforeClusterRendered(cluster, o);
                    _clusterMarkers[_map.AddMarker(o)] = cluster;
                }
                else
                    foreach (var item in g)
                    {
                        var o = new MarkerOptions().SetPosition(item.Position).SetTitle(item.Title);
                        OnBeforeClusterItemRendered((Java.Lang.Object)item, o);
                        _itemMarkers[_map.AddMarker(o)] = item;
                    }
            }
        }
        sealed class StaticCluster : Java.Lang.Object, ICluster
        {
            public StaticCluster(List<IClusterItem> items)
            {
                Items = items.Cast<Java.Lang.Object>().ToList();
                // The cluster sits at the mean of its items, while the library's default
                // distance-based algorithm places a cluster at the item that started it.
                Position = new LatLng(items.Average(i => i.Position.Latitude), items.Average(i => i.Position.Longitude));
            }
            public LatLng Position { get; }
            public ICollection<Java.Lang.Object> Items { get; }
            public int Size => Items.Count;
        }
    }
}

namespace Android.Gms.Maps.Utils.UI
{
    public class IconGenerator : Java.Lang.Object
    {
        public IconGenerator(Context context) { }
        public View ContentView { get; private set; }
        public void SetContentView(View contentView) => ContentView = contentView;
        /// <summary>
        /// The background is ignored; the returned icon is a 1×1 bitmap whatever the content.
        /// </summary>
        public void SetBackground(Drawable background) { }
        /// <summary>Puts the text into the content view's first TextView; the icon is a bitmap placeholder.</summary>
        public Bitmap MakeIcon(string text)
        {
            if (ContentView is TextView t) t.Text = text;
            else if (ContentView is ViewGroup g && g.Children.OfType<TextView>().FirstOrDefault() is TextView tv) tv.Text = text;
            return Bitmap.CreateBitmap(1, 1, Bitmap.Config.Argb8888);
        }
    }
}

namespace Android.Locations
{
    public class Location : Java.Lang.Object
    {
        public Location(string provider) { }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}

namespace Android.Service.Notification
{
    public sealed class StatusBarNotification : Java.Lang.Object
    {
        internal StatusBarNotification(global::Android.App.Notification n) { Notification = n; }
        public global::Android.App.Notification Notification { get; }
        public string Tag => Notification.Tag;
        public int Id => Notification.Id;
    }
}

namespace Android.Security.Keystore
{
    [Flags] public enum KeyStorePurpose { Encrypt = 1, Decrypt = 2, Sign = 4, Verify = 8 }
    public static class KeyProperties
    {
        public const string KeyAlgorithmAes = "AES", BlockModeCbc = "CBC", EncryptionPaddingPkcs7 = "PKCS7Padding";
    }
    public sealed class KeyGenParameterSpec : Java.Lang.Object, Java.Security.Spec.IAlgorithmParameterSpec
    {
        public string KeystoreAlias { get; private init; }
        public sealed class Builder : Java.Lang.Object
        {
            readonly string _alias;
            public Builder(string keystoreAlias, KeyStorePurpose purposes) { _alias = keystoreAlias; }
            public Builder SetBlockModes(params string[] blockModes) => this;
            public Builder SetEncryptionPaddings(params string[] paddings) => this;
            /// <summary>
            /// The purposes, modes, paddings and authentication flags passed to this builder are
            /// all dropped; only the alias reaches the spec.
            /// </summary>
            public Builder SetUserAuthenticationRequired(bool required) => this;
            public Builder SetInvalidatedByBiometricEnrollment(bool invalidate) => this;
            public KeyGenParameterSpec Build() => new() { KeystoreAlias = _alias };
        }
    }
}

namespace AndroidX.Biometric
{
    public sealed class BiometricManager : Java.Lang.Object
    {
        public const int BiometricSuccess = 0, BiometricErrorNoneEnrolled = 11;
        public static BiometricManager From(Context context) => new();
        /// <summary>Success when the device has biometrics (Device.Biometrics).</summary>
        public int CanAuthenticate(int authenticators) => Device.Biometrics ? BiometricSuccess : BiometricErrorNoneEnrolled;
        public static class Authenticators { public const int BiometricStrong = 15, BiometricWeak = 255, DeviceCredential = 32768; }
    }

    /// <summary>The prompt answers at once on the main queue: accepted when Device.Biometrics is on, else cancelled by the user.</summary>
    public class BiometricPrompt : Java.Lang.Object
    {
        public const int ErrorNegativeButton = 13, ErrorUserCanceled = 10, ErrorNoBiometrics = 11;
        readonly AuthenticationCallback _callback;
        /// <summary>
        /// The activity and executor are ignored; callbacks run through Device.Post rather than on
        /// the given executor.
        /// </summary>
        public BiometricPrompt(AndroidX.Fragment.App.FragmentActivity activity, Java.Util.Concurrent.IExecutor executor, AuthenticationCallback callback) { _callback = callback; }
        public void Authenticate(PromptInfo info) => Authenticate(info, null);
        /// <summary>
        /// No prompt waits for the user, OnAuthenticationFailed is never called, and the crypto
        /// object is passed back as given without checking its cipher.
        /// </summary>
        public void Authenticate(PromptInfo info, CryptoObject crypto) => Device.Post(() =>
        {
            if (Device.Biometrics) _callback.OnAuthenticationSucceeded(new AuthenticationResult(crypto));
            else _callback.OnAuthenticationError(ErrorUserCanceled, new Java.Lang.String("Cancelled"));
        });

        public abstract class AuthenticationCallback : Java.Lang.Object
        {
            public virtual void OnAuthenticationError(int errorCode, Java.Lang.ICharSequence errString) { }
            public virtual void OnAuthenticationFailed() { }
            public virtual void OnAuthenticationSucceeded(AuthenticationResult result) { }
        }
        public sealed class AuthenticationResult : Java.Lang.Object
        {
            internal AuthenticationResult(CryptoObject crypto) { CryptoObject = crypto; }
            public CryptoObject CryptoObject { get; }
        }
        public sealed class CryptoObject : Java.Lang.Object
        {
            public CryptoObject(Javax.Crypto.Cipher cipher) { Cipher = cipher; }
            public Javax.Crypto.Cipher Cipher { get; }
        }
        public sealed class PromptInfo : Java.Lang.Object
        {
            public string Title { get; private init; }
            public sealed class Builder : Java.Lang.Object
            {
                string _title;
                public Builder SetTitle(string title) { _title = title; return this; }
                public Builder SetSubtitle(string subtitle) => this;
                public Builder SetNegativeButtonText(string text) => this;
                /// <summary>
                /// Subtitle and negative button text are dropped and nothing is checked, while
                /// AndroidX's build throws when the title or negative button text is empty and
                /// device credentials are not allowed.
                /// </summary>
                public PromptInfo Build() => new() { Title = _title };
            }
        }
    }
}

namespace Com.Google.Android.Exoplayer2
{
    public sealed class DeviceInfo : Java.Lang.Object { }
    public sealed class MediaMetadata : Java.Lang.Object { }
    public sealed class PlaybackException : Java.Lang.Exception { }
    public sealed class PlaybackParameters : Java.Lang.Object { }
    public sealed class Timeline : Java.Lang.Object { }
    public sealed class Tracks : Java.Lang.Object { }
    public sealed class MediaItem : Java.Lang.Object
    {
        public global::Android.Net.Uri Uri { get; private init; }
        public static MediaItem FromUri(global::Android.Net.Uri uri) => new() { Uri = uri };
        public static MediaItem FromUri(string uri) => FromUri(global::Android.Net.Uri.Parse(uri));
    }

    public interface IPlayer : IJavaObject
    {
        const int StateIdle = 1, StateBuffering = 2, StateReady = 3, StateEnded = 4;
        const int DiscontinuityReasonAutoTransition = 0, DiscontinuityReasonSeek = 1;
        bool PlayWhenReady { get; set; }
        int RepeatMode { get; set; }
        void AddListener(IListener listener);
        void SeekTo(long positionMs);
        void Release();

        public sealed class Commands : Java.Lang.Object { }
        public sealed class Events : Java.Lang.Object { }
        public interface IListener : IJavaObject
        {
            void OnAudioAttributesChanged(Audio.AudioAttributes audioAttributes);
            void OnAudioSessionIdChanged(int audioSessionId);
            void OnAvailableCommandsChanged(Commands availableCommands);
            void OnCues(Text.CueGroup cueGroup);
            void OnDeviceInfoChanged(DeviceInfo deviceInfo);
            void OnDeviceVolumeChanged(int volume, bool muted);
            void OnEvents(IPlayer player, Events events);
            void OnIsLoadingChanged(bool isLoading);
            void OnIsPlayingChanged(bool isPlaying);
            void OnLoadingChanged(bool isLoading);
            void OnMaxSeekToPreviousPositionChanged(long maxSeekToPreviousPositionMs);
            void OnMediaItemTransition(MediaItem mediaItem, int reason);
            void OnMediaMetadataChanged(MediaMetadata mediaMetadata);
            void OnMetadata(Metadata.Metadata metadata);
            void OnPlayWhenReadyChanged(bool playWhenReady, int reason);
            void OnPlaybackParametersChanged(PlaybackParameters playbackParameters);
            void OnPlaybackStateChanged(int playbackState);
            void OnPlaybackSuppressionReasonChanged(int playbackSuppressionReason);
            void OnPlayerError(PlaybackException error);
            void OnPlayerErrorChanged(PlaybackException error);
            void OnPlayerStateChanged(bool playWhenReady, int playbackState);
            void OnPlaylistMetadataChanged(MediaMetadata mediaMetadata);
            void OnPositionDiscontinuity(int reason);
            void OnRenderedFirstFrame();
            void OnRepeatModeChanged(int repeatMode);
            void OnSeekBackIncrementChanged(long seekBackIncrementMs);
            void OnSeekForwardIncrementChanged(long seekForwardIncrementMs);
            void OnShuffleModeEnabledChanged(bool shuffleModeEnabled);
            void OnSkipSilenceEnabledChanged(bool skipSilenceEnabled);
            void OnSurfaceSizeChanged(int width, int height);
            void OnTimelineChanged(Timeline timeline, int reason);
            void OnTrackSelectionParametersChanged(Trackselection.TrackSelectionParameters parameters);
            void OnTracksChanged(Tracks tracks);
            void OnVideoSizeChanged(Video.VideoSize videoSize);
            void OnVolumeChanged(float volume);
        }
    }

    /// <summary>Plays nothing: Prepare makes it ready, PlayToEnd stands for the video reaching its end.</summary>
    public class SimpleExoPlayer : Java.Lang.Object, IPlayer
    {
        readonly List<IPlayer.IListener> _listeners = new();
        bool _playWhenReady;
        public int PlaybackState { get; private set; } = IPlayer.StateIdle;
        public Source.IMediaSource MediaSource { get; private set; }
        public bool IsReleased { get; private set; }
        public int RepeatMode { get; set; }
        public long CurrentPosition { get; private set; }
        public bool PlayWhenReady
        {
            get => _playWhenReady;
            set { if (_playWhenReady == value) return; _playWhenReady = value; Each(l => { l.OnPlayWhenReadyChanged(value, 1); l.OnPlayerStateChanged(value, PlaybackState); }); }
        }
        public void AddListener(IPlayer.IListener listener) => _listeners.Add(listener);
        /// <summary>
        /// The player goes straight from idle to ready inside this call, while ExoPlayer passes
        /// through buffering and reports state changes later.
        /// </summary>
        public void Prepare(Source.IMediaSource mediaSource) { MediaSource = mediaSource; SetState(IPlayer.StateReady); }
        public void SeekTo(long positionMs) { CurrentPosition = positionMs; if (PlaybackState == IPlayer.StateEnded) SetState(IPlayer.StateReady); }
        public void Release() { IsReleased = true; _listeners.Clear(); }
        public void PlayToEnd()
        {
            if (RepeatMode != 0) Each(l => l.OnPositionDiscontinuity(IPlayer.DiscontinuityReasonAutoTransition));
            else SetState(IPlayer.StateEnded);
        }
        void SetState(int state) { PlaybackState = state; Each(l => { l.OnPlaybackStateChanged(state); l.OnPlayerStateChanged(_playWhenReady, state); }); }
        void Each(Action<IPlayer.IListener> a) { foreach (var l in _listeners.ToList()) a(l); }
        public sealed class Builder : Java.Lang.Object
        {
            public Builder(Context context) { }
            public SimpleExoPlayer Build() => new();
        }
    }
}

namespace Com.Google.Android.Exoplayer2.Audio { public sealed class AudioAttributes : Java.Lang.Object { } }
namespace Com.Google.Android.Exoplayer2.Metadata { public sealed class Metadata : Java.Lang.Object { } }
namespace Com.Google.Android.Exoplayer2.Text { public sealed class CueGroup : Java.Lang.Object { } }
namespace Com.Google.Android.Exoplayer2.Trackselection { public sealed class TrackSelectionParameters : Java.Lang.Object { } }
namespace Com.Google.Android.Exoplayer2.Video { public sealed class VideoSize : Java.Lang.Object { } }
namespace Com.Google.Android.Exoplayer2.Upstream
{
    public interface IDataSourceFactory : IJavaObject { }
    public sealed class DefaultDataSourceFactory : Java.Lang.Object, IDataSourceFactory
    {
        public DefaultDataSourceFactory(Context context, string userAgent) { }
    }
}
namespace Com.Google.Android.Exoplayer2.Source
{
    public interface IMediaSource : IJavaObject { MediaItem MediaItem { get; } }
}
namespace Com.Google.Android.Exoplayer2.Source.Hls
{
    public sealed class DefaultHlsDataSourceFactory : Java.Lang.Object
    {
        public DefaultHlsDataSourceFactory(Upstream.IDataSourceFactory dataSourceFactory) { }
    }
    public sealed class DefaultHlsExtractorFactory : Java.Lang.Object
    {
        public DefaultHlsExtractorFactory(int payloadReaderFactoryFlags, bool exposeCea608WhenMissingDeclarations) { }
    }
    public sealed class HlsMediaSource : Java.Lang.Object, IMediaSource
    {
        public MediaItem MediaItem { get; private init; }
        public sealed class Factory : Java.Lang.Object
        {
            public Factory(DefaultHlsDataSourceFactory dataSourceFactory) { }
            public Factory SetExtractorFactory(DefaultHlsExtractorFactory extractorFactory) => this;
            public HlsMediaSource CreateMediaSource(MediaItem mediaItem) => new() { MediaItem = mediaItem };
        }
    }
}
namespace Com.Google.Android.Exoplayer2.UI
{
    public class PlayerView : FrameLayout
    {
        public PlayerView(Context context) : base(context) { }
        public PlayerView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public IPlayer Player { get; set; }
        public bool UseController { get; set; } = true;
        public int ControllerShowTimeoutMs { get; set; } = 5000;
        public bool ControllerHideOnTouch { get; set; } = true;
        public bool IsControllerVisible { get; private set; }
        public void ShowController() => IsControllerVisible = UseController;
        public void HideController() => IsControllerVisible = false;
    }
}

namespace Firebase.Analytics
{
    /// <summary>Logged events are kept in memory (Events) instead of being sent.</summary>
    public sealed class FirebaseAnalytics : Java.Lang.Object
    {
        static readonly FirebaseAnalytics Instance = new();
        readonly List<(string Name, Bundle Parameters)> _events = new();
        public static FirebaseAnalytics GetInstance(Context context) => Instance;
        public bool CollectionEnabled { get; private set; } = true;
        public IDictionary<string, string> UserProperties { get; } = new Dictionary<string, string>();
        public IReadOnlyList<(string Name, Bundle Parameters)> Events { get { lock (_events) return _events.ToList(); } }
        public void SetAnalyticsCollectionEnabled(bool enabled) => CollectionEnabled = enabled;
        /// <summary>
        /// A null value is stored as an entry, while Firebase clears the user property when the
        /// value is null.
        /// </summary>
        public void SetUserProperty(string name, string value) => UserProperties[name] = value;
        public void LogEvent(string name, Bundle parameters) { if (CollectionEnabled) lock (_events) _events.Add((name, parameters)); }
    }
}

namespace Firebase.Messaging
{
    public sealed class FirebaseMessaging : Java.Lang.Object
    {
        public static FirebaseMessaging Instance { get; } = new();
        /// <summary>This device's push token, stable per device data folder.</summary>
        public global::Android.Gms.Tasks.Task GetToken() => new(new Java.Lang.String("fcm-" + global::Android.Provider.Settings.Secure.GetString(null, global::Android.Provider.Settings.Secure.AndroidId)));
    }

    public sealed class RemoteMessage : Java.Lang.Object
    {
        readonly Notification _notification;
        public RemoteMessage(IDictionary<string, string> data, string title = null, string body = null)
        {
            Data = new Dictionary<string, string>(data ?? new Dictionary<string, string>());
            MessageId = Guid.NewGuid().ToString("N");
            if (title != null || body != null) _notification = new Notification(title, body);
        }
        public IDictionary<string, string> Data { get; }
        public string MessageId { get; }
        public Notification GetNotification() => _notification;
        public sealed class Notification : Java.Lang.Object
        {
            internal Notification(string title, string body) { Title = title; Body = body; }
            public string Title { get; }
            public string Body { get; }
        }
    }

    public class FirebaseMessagingService : Service
    {
        public virtual void OnMessageReceived(RemoteMessage message) { }
        public virtual void OnNewToken(string token) { }
        /// <summary>A push arriving: the app's [Service] messaging service is created and handed the message.</summary>
        public static void Deliver(RemoteMessage message)
        {
            var type = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(a => { try { return a.GetTypes(); } catch { return Type.EmptyTypes; } })
                .FirstOrDefault(t => typeof(FirebaseMessagingService).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(FirebaseMessagingService))
                ?? throw new InvalidOperationException("The app has no FirebaseMessagingService.");
            var service = (FirebaseMessagingService)Activator.CreateInstance(type);
            service.OnCreate();
            // The message is handed over synchronously on the caller's thread, while Firebase
            // calls OnMessageReceived on a background thread and skips notification-only messages
            // when the app is in the background.
            service.OnMessageReceived(message);
            service.OnDestroy();
        }
    }
}

namespace Xamarin.Facebook
{
    public class FacebookException : Java.Lang.Exception { public FacebookException(string message) : base(message) { } }
    public sealed class AccessToken : Java.Lang.Object
    {
        internal AccessToken(string token) { Token = token; }
        public string Token { get; }
    }
    public interface IFacebookCallback : IJavaObject
    {
        void OnCancel();
        void OnError(FacebookException error);
        void OnSuccess(Java.Lang.Object result);
    }
    public interface ICallbackManager : IJavaObject
    {
        bool OnActivityResult(int requestCode, int resultCode, Intent data);
        public static class Factory { public static ICallbackManager Create() => new CallbackManager(); }
        internal sealed class CallbackManager : Java.Lang.Object, ICallbackManager
        {
            internal IFacebookCallback Callback;
            /// <summary>
            /// Results are never forwarded to the registered callback, while the Facebook SDK's
            /// manager routes the login activity result to it; here LoginManager calls the callback
            /// itself.
            /// </summary>
            public bool OnActivityResult(int requestCode, int resultCode, Intent data) => false;
        }
    }
}

namespace Xamarin.Facebook.Login
{
    public sealed class LoginConfiguration : Java.Lang.Object
    {
        public LoginConfiguration(ICollection<string> permissions) { Permissions = permissions.ToList(); }
        public IReadOnlyList<string> Permissions { get; }
    }
    public sealed class LoginResult : Java.Lang.Object
    {
        internal LoginResult(AccessToken token) { AccessToken = token; }
        public AccessToken AccessToken { get; }
    }
    /// <summary>Facebook login answers on the main queue with Device.FacebookAccessToken, or is cancelled when that is null.</summary>
    public sealed class LoginManager : Java.Lang.Object
    {
        public static LoginManager Instance { get; } = new();
        ICallbackManager.CallbackManager _manager;
        public void RegisterCallback(ICallbackManager callbackManager, IFacebookCallback callback)
        {
            _manager = (ICallbackManager.CallbackManager)callbackManager;
            _manager.Callback = callback;
        }
        public void UnregisterCallback(ICallbackManager callbackManager) { if (_manager == callbackManager) _manager = null; }
        public void LoginWithConfiguration(Activity activity, LoginConfiguration configuration)
        {
            var callback = _manager?.Callback;
            Device.Post(() =>
            {
                if (Device.FacebookAccessToken is string t) callback?.OnSuccess(new LoginResult(new AccessToken(t)));
                else callback?.OnCancel();
            });
        }
        /// <summary>
        /// Nothing is cleared here, while the Facebook SDK's LogOut drops the current access token
        /// and profile.
        /// </summary>
        public void LogOut() { }
    }
}

namespace Bumptech.Glide
{
    /// <summary>Loads nothing: the target ImageView gets a drawable that names the URL.</summary>
    public sealed class Glide : Java.Lang.Object
    {
        public static RequestManager With(Context context) => new();
    }
    public sealed class RequestManager : Java.Lang.Object
    {
        public RequestBuilder Load(string url) => new(url);
        public RequestBuilder Load(int resourceId) => new(null) { ResourceId = resourceId };
        public RequestBuilder Load(Java.IO.File file) => new("file://" + file.AbsolutePath);
    }
    public sealed class RequestBuilder : Java.Lang.Object
    {
        readonly string _url;
        internal int ResourceId;
        internal RequestBuilder(string url) { _url = url; }
        public void Into(ImageView view) { if (_url == null) view.SetImageResource(ResourceId); else view.SetImageDrawable(new UrlDrawable(_url)); }
    }
    public sealed class UrlDrawable : Drawable
    {
        internal UrlDrawable(string url) { Url = url; }
        public string Url { get; }
        public override string ToString() => Url;
    }
}

namespace Com.Goodiebag.Pinview
{
    /// <summary>A row of one-character EditText boxes (app:pinLength, default 4); Value is their text joined.</summary>
    public class Pinview : LinearLayout
    {
        public Pinview(Context context) : this(context, null) { }
        public Pinview(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var n = int.TryParse(attrs?.GetAttributeValue(null, "pinLength"), out var len) ? len : 4;
            for (int i = 0; i < n; i++) AddView(new EditText(context));
        }
        IEnumerable<EditText> Boxes => Children.OfType<EditText>();
        public string Value
        {
            get => string.Concat(Boxes.Select(b => b.Text));
            set
            {
                var s = value ?? "";
                int i = 0;
                foreach (var b in Boxes) b.Text = i < s.Length ? s[i++].ToString() : "";
            }
        }
    }
}

namespace Xamarin.RangeSlider
{
    public class RangeSliderControl : View
    {
        float _min, _max = 100;
        public RangeSliderControl(Context context) : base(context) { }
        public RangeSliderControl(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public float AbsoluteMinValue { get; set; }
        public float AbsoluteMaxValue { get; set; } = 100;
        public event EventHandler LowerValueChanged;
        public event EventHandler UpperValueChanged;
        public float GetSelectedMinValue() => _min;
        public float GetSelectedMaxValue() => _max;
        public void SetSelectedMinValue(float value, bool notify = true) { _min = value; if (notify) LowerValueChanged?.Invoke(this, EventArgs.Empty); }
        public void SetSelectedMaxValue(float value, bool notify = true) { _max = value; if (notify) UpperValueChanged?.Invoke(this, EventArgs.Empty); }
    }
}

namespace ImageViews.Photo
{
    public interface IOnPhotoTapListener : IJavaObject { void OnPhotoTap(ImageView view, float x, float y); }
    public interface IOnScaleChangedListener : IJavaObject { void OnScaleChange(float scaleFactor, float focusX, float focusY); }
    public class PhotoView : ImageView
    {
        public PhotoView(Context context) : base(context) { }
        public PhotoView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        IOnPhotoTapListener _tap;
        IOnScaleChangedListener _scale;
        public void SetOnPhotoTapListener(IOnPhotoTapListener listener) => _tap = listener;
        public void SetOnScaleChangeListener(IOnScaleChangedListener listener) => _scale = listener;
        public void PhotoTap(float x, float y) => _tap?.OnPhotoTap(this, x, y);
        public void Scale(float factor) => _scale?.OnScaleChange(factor, 0, 0);
    }
}

namespace Refractored.Controls
{
    public class CircleImageView : ImageView
    {
        public CircleImageView(Context context) : base(context) { }
        public CircleImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace Android.Runtime
{
    /// <summary>The Java class com/lansalio/SegmentView behind 002's binding: a row of two segment texts, one selected; a tap on a segment
    /// selects it and tells the listener (selected, or reselected when it already was).</summary>
    sealed class SegmentViewClass : Java.Interop.JavaClass
    {
        sealed class State { public int Selected; public Java.Lang.Object Listener; }
        readonly System.Runtime.CompilerServices.ConditionalWeakTable<Java.Interop.IJavaPeerable, State> _states = new();

        public override void Create(Java.Interop.IJavaPeerable self)
        {
            var view = (LinearLayout)self;
            view.Orientation = Orientation.Horizontal;
            for (var i = 0; i < 2; i++)
            {
                var index = i;
                var segment = new TextView(view.Context) { Selected = i == 0 };
                segment.Click += (s, e) => Tap(view, index);
                view.AddView(segment);
            }
        }

        public override unsafe object Invoke(Java.Interop.IJavaPeerable self, string name, Java.Interop.JniArgumentValue* args)
        {
            var view = (LinearLayout)self;
            switch (name[..name.IndexOf('.')])
            {
                case "setText": ((TextView)view.GetChildAt(args[0].Int32)).Text = (string)args[1].Object; break;
                case "setSelectedIndex": Select(view, args[0].Int32); break;
                case "setOnSegmentItemSelectedListener": _states.GetOrCreateValue(self).Listener = (Java.Lang.Object)args[0].Object; break;
            }
            return null;
        }

        void Select(LinearLayout view, int index)
        {
            _states.GetOrCreateValue(view).Selected = index;
            for (var i = 0; i < view.ChildCount; i++) view.GetChildAt(i).Selected = i == index;
        }

        void Tap(LinearLayout view, int index)
        {
            var state = _states.GetOrCreateValue(view);
            var method = state.Selected == index ? "OnSegmentItemReselected" : "OnSegmentItemSelected";
            Select(view, index);
            state.Listener?.GetType().GetMethod(method, [typeof(int)])?.Invoke(state.Listener, [index]);
        }
    }
}
