// Stand-in for Microsoft.Maui.Essentials (the served package only throws on plain net10.0): platform, permissions, browser, dialer, share, web sign-in, location, connectivity.
using Microsoft.Maui.Storage;

namespace Microsoft.Maui.ApplicationModel
{
    public static class Platform
    {
        /// <summary>The activity last handed to Init (any object: this stand-in has no Android types).</summary>
        public static object CurrentActivity { get; private set; }

        /// <summary>
        /// Only stores the object; MAUI's Android Platform.Init takes an Activity and a Bundle and
        /// also hooks into the activity lifecycle, which nothing here does.
        /// </summary>
        public static void Init(object activity, object bundle) => CurrentActivity = activity;

        /// <summary>
        /// Empty body: MAUI passes these results on to the permission requests that are waiting,
        /// but this stub ignores them.
        /// </summary>
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Array grantResults) { }
    }

    public enum PermissionStatus
    {
        Unknown,
        Denied,
        Disabled,
        Granted,
        Restricted,
        Limited
    }

    public static class Permissions
    {
        /// <summary>What the user answers to every check and request (default Granted); settable by a host.</summary>
        public static PermissionStatus Answer { get; set; } = PermissionStatus.Granted;

        /// <summary>
        /// Returns the fixed Answer for every permission type, whereas MAUI reads the permission's
        /// actual state from the platform.
        /// </summary>
        public static Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : BasePermission, new()
            => Task.FromResult(Answer);

        /// <summary>
        /// No dialog is shown: every request yields Answer, whereas MAUI asks the user through the
        /// operating system.
        /// </summary>
        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new()
            => Task.FromResult(Answer);

        public abstract class BasePermission { }
        public class Camera : BasePermission { }
        public class LocationWhenInUse : BasePermission { }
    }

    public class PermissionException : UnauthorizedAccessException
    {
        public PermissionException(string message) : base(message) { }
    }

    public class FeatureNotSupportedException : NotSupportedException
    {
        public FeatureNotSupportedException() { }
        public FeatureNotSupportedException(string message) : base(message) { }
    }

    public class FeatureNotEnabledException : InvalidOperationException
    {
        public FeatureNotEnabledException() { }
        public FeatureNotEnabledException(string message) : base(message) { }
    }

    /// <summary>Opening a page leaves the device: it is recorded in DeviceStandIn.Outbox and printed.</summary>
    public static class Browser
    {
        public static Task<bool> OpenAsync(string uri) => OpenAsync(new Uri(uri));

        /// <summary>
        /// Records the address and reports true without opening anything, unlike MAUI, which
        /// launches the system browser.
        /// </summary>
        public static Task<bool> OpenAsync(Uri uri)
        {
            DeviceStandIn.Record("Browser", uri.AbsoluteUri);
            return Task.FromResult(true);
        }
    }
}

namespace Microsoft.Maui.ApplicationModel.Communication
{
    public static class PhoneDialer
    {
        public static void Open(string number)
        {
            if (string.IsNullOrWhiteSpace(number)) throw new ArgumentNullException(nameof(number));
            // Records the number instead of opening the phone's dialer as MAUI does.
            DeviceStandIn.Record("PhoneDialer", number);
        }
    }
}

namespace Microsoft.Maui.ApplicationModel.DataTransfer
{
    public class ShareFile : FileBase
    {
        public ShareFile(string fullPath) : base(fullPath) { }
    }

    public class ShareTextRequest
    {
        public ShareTextRequest() { }
        public ShareTextRequest(string text) => Text = text;
        public ShareTextRequest(string text, string title) : this(text) => Title = title;

        public string Title { get; set; }
        public string Subject { get; set; }
        public string Text { get; set; }
        public string Uri { get; set; }
    }

    public class ShareFileRequest
    {
        public ShareFileRequest(ShareFile file) => File = file;
        public string Title { get; set; }
        public ShareFile File { get; set; }
    }

    public class ShareMultipleFilesRequest
    {
        public ShareMultipleFilesRequest(IEnumerable<ShareFile> files) => Files = files.ToList();
        public string Title { get; set; }
        public List<ShareFile> Files { get; set; }
    }

    /// <summary>Sharing leaves the device: each request is recorded in DeviceStandIn.Outbox and printed.</summary>
    public static class Share
    {
        public static Task RequestAsync(ShareTextRequest request)
        {
            if (string.IsNullOrEmpty(request.Text) && string.IsNullOrEmpty(request.Uri))
                throw new ArgumentException("Text or Uri must be set", nameof(request));
            // No share sheet appears, unlike MAUI: the non-empty Title, Text and Uri are joined
            // with " | " and recorded, so Title "Hunt" and Text "Meet at 6" give "Share: Hunt |
            // Meet at 6".
            DeviceStandIn.Record("Share", string.Join(" | ", new[] { request.Title, request.Text, request.Uri }.Where(s => !string.IsNullOrEmpty(s))));
            return Task.CompletedTask;
        }

        public static Task RequestAsync(ShareFileRequest request)
        {
            DeviceStandIn.Record("Share", request.File.FullPath);
            return Task.CompletedTask;
        }

        public static Task RequestAsync(ShareMultipleFilesRequest request)
        {
            DeviceStandIn.Record("Share", string.Join(" | ", request.Files.Select(f => f.FullPath)));
            return Task.CompletedTask;
        }
    }
}

namespace Microsoft.Maui.Authentication
{
    public class WebAuthenticatorResult
    {
        public WebAuthenticatorResult(IDictionary<string, string> properties) => Properties = new Dictionary<string, string>(properties);

        /// <summary>Query and fragment parameters of the callback URI.</summary>
        public WebAuthenticatorResult(Uri callbackUri)
        {
            Properties = new Dictionary<string, string>();
            foreach (var part in new[] { callbackUri.Query, callbackUri.Fragment })
                foreach (var pair in part.TrimStart('?', '#').Split('&', StringSplitOptions.RemoveEmptyEntries))
                {
                    var at = pair.IndexOf('=');
                    var key = Uri.UnescapeDataString(at >= 0 ? pair[..at] : pair);
                    Properties[key] = at >= 0 ? Uri.UnescapeDataString(pair[(at + 1)..]) : string.Empty;
                }
        }

        public Dictionary<string, string> Properties { get; }

        public string AccessToken => Properties.TryGetValue("access_token", out var token) ? token : null;
    }

    /// <summary>
    /// The sign-in page leaves the device: AuthenticateAsync records it in DeviceStandIn.Outbox, prints it, and
    /// waits until the callback comes back through Complete(callbackUri) (an app link) or Cancel().
    /// </summary>
    public static class WebAuthenticator
    {
        private static TaskCompletionSource<WebAuthenticatorResult> _pending;

        public static Uri PendingCallbackUrl { get; private set; }

        /// <summary>
        /// No browser opens, unlike MAUI: the sign-in address is only recorded, and the returned
        /// task stays pending until Complete or Cancel ends it.
        /// </summary>
        public static Task<WebAuthenticatorResult> AuthenticateAsync(Uri url, Uri callbackUrl)
        {
            var pending = new TaskCompletionSource<WebAuthenticatorResult>(TaskCreationOptions.RunContinuationsAsynchronously);
            Interlocked.Exchange(ref _pending, pending)?.TrySetCanceled();
            PendingCallbackUrl = callbackUrl;
            DeviceStandIn.Record("WebAuthenticator", url.AbsoluteUri);
            return pending.Task;
        }

        /// <summary>Delivers the callback to the waiting sign-in; false when none waits.</summary>
        public static bool Complete(Uri callbackUri)
            => Interlocked.Exchange(ref _pending, null)?.TrySetResult(new WebAuthenticatorResult(callbackUri)) ?? false;

        /// <summary>The user closes the sign-in page: the waiting call ends with TaskCanceledException.</summary>
        public static bool Cancel()
            => Interlocked.Exchange(ref _pending, null)?.TrySetCanceled() ?? false;
    }
}

namespace Microsoft.Maui.Devices
{
    public readonly record struct DevicePlatform(string Name)
    {
        public static DevicePlatform Android { get; } = new("Android");
        public static DevicePlatform iOS { get; } = new("iOS");

        public override string ToString() => Name;
    }
}

namespace Microsoft.Maui.Devices.Sensors
{
    public enum DistanceUnits
    {
        Kilometers,
        Miles
    }

    public class Location
    {
        public Location() { }

        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }

        /// <summary>Great-circle (haversine) distance.</summary>
        public static double CalculateDistance(double latitudeStart, double longitudeStart, double latitudeEnd, double longitudeEnd, DistanceUnits units)
        {
            const double earthRadiusKm = 6371.0;
            static double Rad(double degrees) => degrees * Math.PI / 180.0;
            var dLat = Rad(latitudeEnd - latitudeStart);
            var dLon = Rad(longitudeEnd - longitudeStart);
            var a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2)
                    + Math.Cos(Rad(latitudeStart)) * Math.Cos(Rad(latitudeEnd)) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            var km = earthRadiusKm * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
            return units == DistanceUnits.Miles ? km / 1.609344 : km;
        }
    }

    public class GeolocationRequest { }

    public static class Geolocation
    {
        /// <summary>The device's position: SELRERIX_DEVICE_LOCATION ("lat,lon") or set by a host; null means no fix.</summary>
        public static Location DeviceLocation { get; set; } = Parse(Environment.GetEnvironmentVariable("SELRERIX_DEVICE_LOCATION"));

        /// <summary>
        /// Ignores the request and reads DeviceLocation instead of the device's location services.
        /// </summary>
        public static Task<Location> GetLocationAsync(GeolocationRequest request, CancellationToken cancelToken = default)
        {
            cancelToken.ThrowIfCancellationRequested();
            var location = DeviceLocation;
            return Task.FromResult(location == null ? null : new Location(location.Latitude, location.Longitude));
        }

        private static Location Parse(string value)
        {
            var parts = value?.Split(',');
            return parts?.Length == 2
                   && double.TryParse(parts[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var lat)
                   && double.TryParse(parts[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var lon)
                ? new Location(lat, lon)
                : null;
        }
    }
}

namespace Microsoft.Maui.Networking
{
    public enum NetworkAccess
    {
        Unknown,
        None,
        Local,
        ConstrainedInternet,
        Internet
    }

    public static class Connectivity
    {
        /// <summary>Internet unless a host sets otherwise.</summary>
        public static NetworkAccess NetworkAccess { get; set; } = NetworkAccess.Internet;
    }
}
