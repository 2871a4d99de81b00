// Stand-in for Microsoft.Maui.Essentials (the served package only throws on plain net10.0): device data folder, outbox of what would leave the device, Preferences, SecureStorage, files and pickers.
using System.Collections.Concurrent;
using System.Globalization;
using System.Text.Json;
using Microsoft.Maui.Devices;

namespace Microsoft.Maui
{
    /// <summary>The stand-in's own hooks: where the device keeps data, and the record of what would leave the device.</summary>
    public static class DeviceStandIn
    {
        /// <summary>SELRERIX_DEVICE_DATA, else a folder under the temp directory; settable by a host.</summary>
        public static string DataFolder { get; set; }
            = Environment.GetEnvironmentVariable("SELRERIX_DEVICE_DATA") ?? Path.Combine(Path.GetTempPath(), "selrerix-device");

        private static readonly List<string> _outbox = new();

        /// <summary>Everything handed to the browser, share sheet, dialer and web sign-in, oldest first.</summary>
        public static IReadOnlyList<string> Outbox
        {
            get { lock (_outbox) return _outbox.ToList(); }
        }

        /// <summary>A new app process: this data folder, an empty outbox, no sign-in page waiting.</summary>
        public static void Reset(string dataFolder)
        {
            DataFolder = dataFolder;
            lock (_outbox) _outbox.Clear();
            Authentication.WebAuthenticator.Cancel();
        }

        public static void Record(string kind, string detail)
        {
            var entry = $"{kind}: {detail}";
            lock (_outbox) _outbox.Add(entry);
            Console.WriteLine($"[device] {entry}");
        }
    }
}

namespace Microsoft.Maui.Storage
{
    /// <summary>A string map kept as a JSON file in DeviceStandIn.DataFolder.</summary>
    internal sealed class JsonFileStore
    {
        private static readonly object Gate = new();
        private readonly string _fileName;

        public JsonFileStore(string fileName) => _fileName = fileName;

        public string Get(string key)
        {
            lock (Gate) return Load().TryGetValue(key, out var value) ? value : null;
        }

        public void Set(string key, string value) => Update(map => map[key] = value);

        public bool Remove(string key)
        {
            var removed = false;
            Update(map => removed = map.Remove(key));
            return removed;
        }

        private void Update(Action<Dictionary<string, string>> change)
        {
            lock (Gate)
            {
                var map = Load();
                change(map);
                Directory.CreateDirectory(DeviceStandIn.DataFolder);
                File.WriteAllText(Path(), JsonSerializer.Serialize(map));
            }
        }

        private Dictionary<string, string> Load()
        {
            var path = Path();
            return File.Exists(path)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? new()
                : new();
        }

        private string Path() => System.IO.Path.Combine(DeviceStandIn.DataFolder, _fileName);
    }

    public interface IPreferences
    {
        T Get<T>(string key, T defaultValue, string sharedName = null);
        void Set<T>(string key, T value, string sharedName = null);
        void Remove(string key, string sharedName = null);
    }

    public static class Preferences
    {
        /// <summary>
        /// Preferences go to JSON files in DeviceStandIn.DataFolder (preferences.json, or
        /// preferences.&lt;sharedName&gt;.json) instead of the platform's preference store.
        /// </summary>
        public static IPreferences Default { get; } = new FilePreferences();

        public static string Get(string key, string defaultValue) => Default.Get(key, defaultValue);
        public static void Set(string key, string value) => Default.Set(key, value);
        public static void Remove(string key) => Default.Remove(key);

        private sealed class FilePreferences : IPreferences
        {
            private static JsonFileStore Store(string sharedName) => new($"preferences{(sharedName != null ? "." + sharedName : "")}.json");

            public T Get<T>(string key, T defaultValue, string sharedName = null)
            {
                var raw = Store(sharedName).Get(key);
                if (raw == null) return defaultValue;
                var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
                if (type == typeof(DateTime)) return (T)(object)DateTime.Parse(raw, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                return (T)System.Convert.ChangeType(raw, type, CultureInfo.InvariantCulture);
            }

            public void Set<T>(string key, T value, string sharedName = null)
            {
                if (value == null) { Remove(key, sharedName); return; }
                var raw = value is DateTime d ? d.ToString("O", CultureInfo.InvariantCulture) : System.Convert.ToString(value, CultureInfo.InvariantCulture);
                Store(sharedName).Set(key, raw);
            }

            public void Remove(string key, string sharedName = null) => Store(sharedName).Remove(key);
        }
    }

    public interface ISecureStorage
    {
        Task<string> GetAsync(string key);
        Task SetAsync(string key, string value);
        bool Remove(string key);
    }

    public static class SecureStorage
    {
        public static ISecureStorage Default { get; } = new FileSecureStorage();

        public static Task<string> GetAsync(string key) => Default.GetAsync(key);
        public static Task SetAsync(string key, string value) => Default.SetAsync(key, value);
        public static bool Remove(string key) => Default.Remove(key);

        private sealed class FileSecureStorage : ISecureStorage
        {
            /// <summary>
            /// Values are written as plain JSON text in securestorage.json, unlike MAUI, which
            /// encrypts them with the platform keystore or keychain.
            /// </summary>
            private readonly JsonFileStore _store = new("securestorage.json");

            public Task<string> GetAsync(string key) => Task.FromResult(_store.Get(key));

            public Task SetAsync(string key, string value)
            {
                if (value == null) throw new ArgumentNullException(nameof(value));
                _store.Set(key, value);
                return Task.CompletedTask;
            }

            public bool Remove(string key) => _store.Remove(key);
        }
    }

    public abstract class FileBase
    {
        protected FileBase(string fullPath, string contentType = null)
        {
            FullPath = fullPath ?? throw new ArgumentNullException(nameof(fullPath));
            FileName = System.IO.Path.GetFileName(fullPath);
            ContentType = contentType;
        }

        public string FullPath { get; }
        public string FileName { get; set; }
        public string ContentType { get; set; }

        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(FullPath));
    }

    public class FileResult : FileBase
    {
        public FileResult(string fullPath) : base(fullPath) { }
        public FileResult(string fullPath, string contentType) : base(fullPath, contentType) { }
    }

    public class FilePickerFileType
    {
        public FilePickerFileType(IDictionary<DevicePlatform, IEnumerable<string>> fileTypes) => Value = fileTypes;
        public IDictionary<DevicePlatform, IEnumerable<string>> Value { get; }
    }

    public class PickOptions
    {
        public string PickerTitle { get; set; }
        public FilePickerFileType FileTypes { get; set; }
    }

    public static class FilePicker
    {
        /// <summary>Paths the user will pick, in order; an empty queue means the user cancels (null).</summary>
        public static ConcurrentQueue<string> NextPicks { get; } = new();

        /// <summary>
        /// No picker opens, unlike MAUI: the options are ignored and the next queued path is
        /// returned.
        /// </summary>
        public static Task<FileResult> PickAsync(PickOptions options = null)
            => Task.FromResult(NextPicks.TryDequeue(out var path) ? new FileResult(path) : null);
    }
}

namespace Microsoft.Maui.Media
{
    using Microsoft.Maui.Storage;

    public static class MediaPicker
    {
        /// <summary>Photo paths the user will pick or take, in order; an empty queue means the user cancels (null).</summary>
        public static ConcurrentQueue<string> NextPhotos { get; } = new();

        public static Task<FileResult> PickPhotoAsync() => Next();
        /// <summary>
        /// No camera opens: a capture takes the next path from the same NextPhotos queue as
        /// PickPhotoAsync.
        /// </summary>
        public static Task<FileResult> CapturePhotoAsync() => Next();

        private static Task<FileResult> Next()
            => Task.FromResult(NextPhotos.TryDequeue(out var path) ? new FileResult(path) : null);
    }
}
