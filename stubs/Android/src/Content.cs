// Stand-in for Android.Content / OS / Util / Net / Provider / Database / Media (Mono.Android): contexts, intents, bundles and resources read from the app's Resources folders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android
{
    // Platform resource ids (android.R).
    public sealed class Resource
    {
        public sealed class Id { public const int Home = 16908332, Content = 16908290; }
        public sealed class Attribute { public const int ActionBarSize = 16843499; }
    }
}

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method", NotificationService = "notification", WindowService = "window", ActivityService = "activity";
        protected Context() { }
        protected Context(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public virtual Resources Resources => Resources.App;
        public virtual Resources.Theme Theme => Resources.AppTheme;
        public virtual string PackageName => PackageManager.AppPackageName;
        public PackageManager PackageManager { get; } = new();
        public ContentResolver ContentResolver { get; } = new();
        public AssetManager Assets { get; } = new();
        public virtual Context ApplicationContext => Device.Application;
        public Java.IO.File FilesDir => Dir("files");
        public Java.IO.File CacheDir => Dir("cache");
        public Java.IO.File ExternalCacheDir => Dir("external/cache");
        public Java.IO.File GetExternalFilesDir(string type) => Dir("external/files" + (type == null ? "" : "/" + type));
        static Java.IO.File Dir(string sub) => new(Directory.CreateDirectory(System.IO.Path.Combine(Device.DataDir, sub)).FullName);

        public virtual Java.Lang.Object GetSystemService(string name) => name switch
        {
            InputMethodService => new Views.InputMethods.InputMethodManager(),
            NotificationService => NotificationManager.Instance,
            WindowService => new Views.WindowManager(),
            ActivityService => new ActivityManager(),
            _ => null
        };
        public string GetString(int resId) => Resources.GetString(resId);
        public string GetString(int resId, params Java.Lang.Object[] formatArgs) => Resources.GetString(resId, formatArgs);
        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs) => Theme.ObtainStyledAttributes(set, attrs, 0, 0);
        public virtual void StartActivity(Intent intent) => Device.StartActivity(intent, this);
        public void StartActivity(Type type) => StartActivity(new Intent(this, type));
    }

    public class ContextWrapper : Context
    {
        public ContextWrapper() { }
        protected ContextWrapper(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    public sealed class ContentResolver : Java.Lang.Object { }

    [Flags]
    public enum ActivityFlags
    {
        NoHistory = 0x40000000, SingleTop = 0x20000000, NewTask = 0x10000000, MultipleTask = 0x08000000, ClearTop = 0x04000000,
        NoAnimation = 0x00010000, ClearTask = 0x00008000, NewDocument = 0x00080000, GrantReadUriPermission = 1
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW", ActionSend = "android.intent.action.SEND", ActionMain = "android.intent.action.MAIN";
        public const string CategoryDefault = "android.intent.category.DEFAULT", CategoryBrowsable = "android.intent.category.BROWSABLE";
        Bundle _extras;
        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        /// <summary>
        /// The context is ignored and only the activity class is stored, whereas Android builds the
        /// component name from the context's package and the class.
        /// </summary>
        public Intent(Context packageContext, Type type) { Component = type; }
        public Intent(Intent o) { Action = o.Action; Data = o.Data; Type = o.Type; Component = o.Component; Flags = o.Flags; if (o._extras != null) _extras = new Bundle(o._extras); }

        /// <summary>The activity class this intent names (explicit intent).</summary>
        public Type Component { get; set; }
        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string DataString => Data?.ToString();
        public string Type { get; private set; }
        public ActivityFlags Flags { get; set; }
        public Bundle Extras => _extras == null ? null : new Bundle(_extras);

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        Bundle X => _extras ??= new Bundle();
        public Intent PutExtra(string name, string value) { X.PutString(name, value); return this; }
        public Intent PutExtra(string name, int value) { X.PutInt(name, value); return this; }
        public Intent PutExtra(string name, long value) { X.PutLong(name, value); return this; }
        public Intent PutExtra(string name, bool value) { X.PutBoolean(name, value); return this; }
        public Intent PutExtra(string name, double value) { X.PutDouble(name, value); return this; }
        public Intent PutExtra(string name, Bundle value) { X.PutBundle(name, value); return this; }
        public Intent PutExtras(Bundle extras) { X.PutAll(extras); return this; }
        public Intent ReplaceExtras(Bundle extras) { _extras = extras == null ? null : new Bundle(extras); return this; }
        public bool HasExtra(string name) => _extras?.ContainsKey(name) == true;
        public string GetStringExtra(string name) => _extras?.GetString(name);
        public int GetIntExtra(string name, int defaultValue) => _extras?.GetInt(name, defaultValue) ?? defaultValue;
        public long GetLongExtra(string name, long defaultValue) => _extras?.GetLong(name, defaultValue) ?? defaultValue;
        public bool GetBooleanExtra(string name, bool defaultValue) => _extras?.GetBoolean(name, defaultValue) ?? defaultValue;
        public Bundle GetBundleExtra(string name) => _extras?.GetBundle(name);
        public ComponentName ResolveActivity(PackageManager pm) => Device.ResolveActivity(this) is Type t ? new ComponentName(t) : null;
        public override string ToString() => $"Intent {{ {Action} {Data} {Component?.Name} }}";
    }

    public sealed class ComponentName : Java.Lang.Object
    {
        public ComponentName(Type type) { Type = type; }
        public Type Type { get; }
        public string ClassName => Type.FullName;
    }

    public sealed class IntentSender : Java.Lang.Object
    {
        internal Func<(Android.App.Result, Intent)> Answer;
        public class SendIntentException : Java.Lang.Exception { }
    }

    public class ActivityNotFoundException : Java.Lang.Exception
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }

    public interface IDialogInterface : IJavaObject
    {
        void Cancel();
        void Dismiss();
    }
    public interface IDialogInterfaceOnCancelListener : IJavaObject { void OnCancel(IDialogInterface dialog); }
    public interface IDialogInterfaceOnDismissListener : IJavaObject { void OnDismiss(IDialogInterface dialog); }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }
}

namespace Android.Content.PM
{
    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }
    public enum Permission { Denied = -1, Granted = 0 }
    [Flags] public enum PackageInfoFlags { None = 0 }

    public sealed class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; internal set; }
        public string VersionName { get; internal set; }
        public long LongVersionCode { get; internal set; }
    }

    /// <summary>Knows one package, the app, read from the AndroidManifest.xml beside its Resources folder.</summary>
    public class PackageManager : Java.Lang.Object
    {
        static XElement Manifest => ResourceIdManager.Manifest;
        static string Attr(string name) => Manifest?.Attributes().FirstOrDefault(a => a.Name.LocalName == name)?.Value;
        internal static string AppPackageName => Attr("package") ?? "com.torrotix.selrerix.prod";
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            // Only the app's own package is known here, so any other name throws and the flags are
            // ignored, where Android looks up every installed package.
            if (packageName != AppPackageName) throw new NameNotFoundException(packageName);
            return new PackageInfo { PackageName = packageName, VersionName = Attr("versionName") ?? "1.0", LongVersionCode = long.TryParse(Attr("versionCode"), out var c) ? c : 1 };
        }
        public PackageInfo GetPackageInfo(string packageName, int flags) => GetPackageInfo(packageName, (PackageInfoFlags)flags);
        public class NameNotFoundException : Java.Lang.Exception { public NameNotFoundException(string name) : base(name) { } }
    }
}

namespace Android.Content.Res
{
    [Flags] public enum UiMode { NightUndefined = 0, NightNo = 16, NightYes = 32, NightMask = 48 }

    public sealed class Configuration : Java.Lang.Object
    {
        /// <summary>
        /// Night mode stays off unless set, where Android reports the device's current UI mode.
        /// </summary>
        public UiMode UiMode { get; set; } = UiMode.NightNo;
    }

    public sealed class ColorStateList : Java.Lang.Object
    {
        public ColorStateList(Color color) { DefaultColor = color; }
        public Color DefaultColor { get; }
        public static ColorStateList ValueOf(Color color) => new(color);
    }

    public sealed class AssetManager : Java.Lang.Object
    {
        /// <summary>Opens a file of the Assets folder beside the app's Resources.</summary>
        public Stream Open(string fileName) =>
            ResourceIdManager.ProjectDirs.Select(d => System.IO.Path.Combine(d, "Assets", fileName)).FirstOrDefault(File.Exists) is string p
                ? File.OpenRead(p) : throw new FileNotFoundException(fileName);
    }

    /// <summary>Answers values from the app's Resources/values/*.xml through the generated designer ids.</summary>
    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources App = new();
        internal static readonly Theme AppTheme = new();
        public static Resources System => App;
        public DisplayMetrics DisplayMetrics { get; } = new();
        public Configuration Configuration { get; } = new();

        string Value(int id, string kind) => ResourceIdManager.ValueOf(id) ?? throw new NotFoundException($"{kind} resource 0x{id:x8}");
        public string GetString(int id) => ResourceIdManager.ResolveText(Value(id, "string"));
        public string GetString(int id, params Java.Lang.Object[] formatArgs) =>
            ResourceIdManager.FormatJava(GetString(id), formatArgs.Select(a => (object)a?.ToString()).ToArray());
        public string GetText(int id) => GetString(id);
        public Color GetColor(int id, Theme theme) => ResourceIdManager.ParseColor(Value(id, "color"));
        public Color GetColor(int id) => GetColor(id, null);
        public float GetDimension(int id) => ResourceIdManager.ParseDimension(Value(id, "dimen"), DisplayMetrics);
        public int GetDimensionPixelSize(int id) => (int)Math.Round(GetDimension(id));
        public int GetInteger(int id) => int.Parse(Value(id, "integer"), CultureInfo.InvariantCulture);
        public bool GetBoolean(int id) => Value(id, "bool") == "true";
        public Drawable GetDrawable(int id, Theme theme) => Drawable.FromResource(null, id);
        /// <summary>
        /// The "android" package always gives 0 in this stub, where Android returns the platform's
        /// real resource ids.
        /// </summary>
        public int GetIdentifier(string name, string defType, string defPackage) =>
            defPackage == "android" ? 0 : ResourceIdManager.TryGetId(defType, name);

        public sealed class Theme : Java.Lang.Object
        {
            public bool ResolveAttribute(int resid, TypedValue outValue, bool resolveRefs)
            {
                // Every attribute other than the action bar size reports as unresolved here, where
                // Android resolves any attribute the theme defines.
                if (resid != Android.Resource.Attribute.ActionBarSize) return false;
                outValue.Data = 56 << 8 | 1; // 56dip as a complex dimension
                return true;
            }
            public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => new(set, attrs);
            public TypedArray ObtainStyledAttributes(int[] attrs) => new(null, attrs);
        }

        public class NotFoundException : Java.Lang.Exception { public NotFoundException(string message) : base(message) { } }
    }

    /// <summary>The values a layout element gave for a declare-styleable's attrs (index = the Styleable_attr constant).</summary>
    public sealed class TypedArray : Java.Lang.Object
    {
        readonly string[] _values;
        internal TypedArray(IAttributeSet set, int[] attrs)
        {
            _values = attrs.Select(a => ResourceIdManager.NameOf(a) is not string n || set == null ? null
                : n.StartsWith("android_") ? set.GetAttributeValue("http://schemas.android.com/apk/res/android", n[8..]) : set.GetAttributeValue(null, n)).ToArray();
        }
        string At(int index) => index >= 0 && index < _values.Length ? _values[index] : null;
        public bool HasValue(int index) => At(index) != null;
        public Color GetColor(int index, int defValue) => At(index) is string v ? ResourceIdManager.ParseColor(v) : new Color(defValue);
        public int GetResourceId(int index, int defValue) => At(index) is string v && v.StartsWith("@") ? ResourceIdManager.ResolveReference(v) : defValue;
        public string GetString(int index) => At(index) is string v ? ResourceIdManager.ResolveText(v) : null;
        public bool GetBoolean(int index, bool defValue) => At(index) is string v ? ResourceIdManager.ResolveValue(v) == "true" : defValue;
        public int GetInt(int index, int defValue) => At(index) is string v && int.TryParse(ResourceIdManager.ResolveValue(v), out var i) ? i : defValue;
        public float GetDimension(int index, float defValue) => At(index) is string v ? ResourceIdManager.ParseDimension(v, Resources.System.DisplayMetrics) : defValue;
        public int GetDimensionPixelSize(int index, int defValue) => At(index) is string ? (int)GetDimension(index, defValue) : defValue;
        public void Recycle() { }
    }
}

namespace Android.OS
{
    public interface IBinder : IJavaObject { }
    public interface IParcelable : IJavaObject { }

    public enum BuildVersionCodes { M = 23, N = 24, O = 26, P = 28, Q = 29, R = 30, S = 31, Tiramisu = 33, UpsideDownCake = 34 }
    public static class Build
    {
        /// <summary>
        /// The SDK level is fixed at Tiramisu (33), and the manufacturer and model are fixed
        /// strings, where Android reports the running device.
        /// </summary>
        public static class VERSION { public static BuildVersionCodes SdkInt => BuildVersionCodes.Tiramisu; }
        public const string Manufacturer = "Selrerix", Model = "Device stand-in";
    }

    public sealed class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> _map = new();
        public Bundle() { }
        public Bundle(Bundle b) { if (b != null) PutAll(b); }
        public ICollection<string> KeySet() => _map.Keys;
        public int Size() => _map.Count;
        public bool ContainsKey(string key) => _map.ContainsKey(key);
        public void Remove(string key) => _map.Remove(key);
        public void Clear() => _map.Clear();
        public void PutAll(Bundle b) { foreach (var kv in b._map) _map[kv.Key] = kv.Value; }
        public object Get(string key) => _map.TryGetValue(key, out var v) ? v : null;
        T Get<T>(string key, T def) => _map.TryGetValue(key, out var v) && v is T t ? t : def;
        public void PutString(string key, string value) => _map[key] = value;
        public void PutInt(string key, int value) => _map[key] = value;
        public void PutLong(string key, long value) => _map[key] = value;
        public void PutBoolean(string key, bool value) => _map[key] = value;
        public void PutDouble(string key, double value) => _map[key] = value;
        public void PutFloat(string key, float value) => _map[key] = value;
        public void PutBundle(string key, Bundle value) => _map[key] = value;
        public string GetString(string key) => Get<string>(key, null);
        public string GetString(string key, string defaultValue) => Get(key, defaultValue);
        public int GetInt(string key) => Get(key, 0);
        public int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public long GetLong(string key) => Get(key, 0L);
        public long GetLong(string key, long defaultValue) => Get(key, defaultValue);
        public bool GetBoolean(string key) => Get(key, false);
        public bool GetBoolean(string key, bool defaultValue) => Get(key, defaultValue);
        public double GetDouble(string key) => Get(key, 0d);
        public float GetFloat(string key) => Get(key, 0f);
        public Bundle GetBundle(string key) => Get<Bundle>(key, null);
    }
}

namespace Android.Net
{
    public sealed class Uri : Java.Lang.Object
    {
        readonly string _s;
        Uri(string s) { _s = s; }
        public static Uri Parse(string uriString) => new(uriString);
        public static Uri FromFile(Java.IO.File file) => new("file://" + file.AbsolutePath);
        /// <summary>
        /// Only absolute strings parse here, so a relative one such as "foo/bar" gives null for
        /// Scheme, Host, Path and Query, where Android would still give "foo/bar" as its path.
        /// </summary>
        System.Uri U => System.Uri.TryCreate(_s, UriKind.Absolute, out var u) ? u : null;
        public string Scheme => U?.Scheme;
        public string Host => U?.Host;
        public string Path => U?.AbsolutePath;
        public string Query => U?.Query.TrimStart('?');
        public string GetQueryParameter(string key) =>
            Query?.Split('&').Select(p => p.Split('=', 2)).FirstOrDefault(p => p[0] == key) is { Length: 2 } kv ? System.Uri.UnescapeDataString(kv[1]) : null;
        public override string ToString() => _s;
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";
            /// <summary>android_id: one stable id per device data folder.</summary>
            public static string GetString(Android.Content.ContentResolver resolver, string name)
            {
                // Only the android_id name is answered and any other gives null, where Android
                // reads any secure setting. Here the id is 16 hex digits from a new GUID, kept in
                // a file in the data folder so it stays the same for that folder.
                if (name != AndroidId) return null;
                var path = System.IO.Path.Combine(Device.DataDir, "android_id");
                if (!File.Exists(path)) File.WriteAllText(path, Guid.NewGuid().ToString("N")[..16]);
                return File.ReadAllText(path);
            }
        }
    }
}

namespace Android.Database
{
    public class DataSetObserver : Java.Lang.Object
    {
        public virtual void OnChanged() { }
        public virtual void OnInvalidated() { }
    }
}

namespace Android.Media
{
    public enum RingtoneType { Ringtone = 1, Notification = 2, Alarm = 4 }
    public static class RingtoneManager
    {
        /// <summary>
        /// The type is ignored and the notification sound is always returned, where Android gives
        /// the ringtone or alarm default for those types.
        /// </summary>
        public static Android.Net.Uri GetDefaultUri(RingtoneType type) => Android.Net.Uri.Parse("content://settings/system/notification_sound");
    }
}

namespace Android.Util
{
    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2, Pt = 3 }

    /// <summary>The attributes of one layout element, by their written names ("android:id", "local:MvxBind").</summary>
    public interface IAttributeSet : IJavaObject
    {
        int AttributeCount { get; }
        string GetAttributeName(int index);
        string GetAttributeValue(int index);
        /// <summary>The value of the attribute with this local name (namespace URI or prefix optional).</summary>
        string GetAttributeValue(string namespaceUri, string name);
        IReadOnlyDictionary<string, string> ToDictionary();
    }

    public sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
    {
        readonly List<KeyValuePair<string, string>> _items;
        readonly Dictionary<string, string> _uris;
        public XmlAttributeSet(IDictionary<string, string> attributes, IDictionary<string, string> namespaceUris = null)
        {
            _items = attributes.ToList();
            _uris = new Dictionary<string, string>(namespaceUris ?? new Dictionary<string, string>());
        }
        public int AttributeCount => _items.Count;
        public string GetAttributeName(int index) => _items[index].Key;
        public string GetAttributeValue(int index) => _items[index].Value;
        public string GetAttributeValue(string namespaceUri, string name)
        {
            foreach (var (key, value) in _items)
            {
                var i = key.IndexOf(':');
                var prefix = i < 0 ? "" : key[..i];
                if (key[(i + 1)..] != name) continue;
                if (namespaceUri == null || prefix == namespaceUri || (_uris.TryGetValue(prefix, out var uri) && uri == namespaceUri)) return value;
            }
            return null;
        }
        public IReadOnlyDictionary<string, string> ToDictionary() => _items.ToDictionary(kv => kv.Key, kv => kv.Value);
    }

    public sealed class DisplayMetrics : Java.Lang.Object
    {
        /// <summary>
        /// These fixed values stand for one phone-sized screen until set, where Android fills them
        /// from the real display.
        /// </summary>
        public float Density { get; set; } = 2.625f;
        public float ScaledDensity { get; set; } = 2.625f;
        public int WidthPixels { get; set; } = 1080;
        public int HeightPixels { get; set; } = 2340;
    }

    public sealed class Size : Java.Lang.Object
    {
        public Size(int width, int height) { Width = width; Height = height; }
        public int Width { get; }
        public int Height { get; }
    }

    public sealed class TypedValue : Java.Lang.Object
    {
        public int Data { get; set; }
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) => unit switch
        {
            ComplexUnitType.Dip => value * metrics.Density,
            ComplexUnitType.Sp => value * metrics.ScaledDensity,
            ComplexUnitType.Pt => value * metrics.Density * 160 / 72,
            _ => value
        };
        /// <summary>
        /// Unlike Android, this ignores the radix bits and treats every bit above the low four as a
        /// whole number. It also truncates instead of rounding, and does not raise a nonzero size
        /// to at least one pixel. With 56 &lt;&lt; 8 | 1 and density 2.625 it gives 147.
        /// </summary>
        public static int ComplexToDimensionPixelSize(int data, DisplayMetrics metrics) => (int)ApplyDimension((ComplexUnitType)(data & 0xF), data >> 8, metrics);
    }

    /// <summary>Logcat: lines go to logcat.txt in the device's data folder.</summary>
    public static class Log
    {
        static readonly object Sync = new();
        public static int Verbose(string tag, string msg) => Write('V', tag, msg);
        public static int Debug(string tag, string msg) => Write('D', tag, msg);
        public static int Info(string tag, string msg) => Write('I', tag, msg);
        public static int Warn(string tag, string msg) => Write('W', tag, msg);
        public static int Error(string tag, string msg) => Write('E', tag, msg);
        internal static int Write(char level, string tag, string msg)
        {
            var line = $"{DateTime.Now:MM-dd HH:mm:ss.fff} {level} {tag}: {msg}{Environment.NewLine}";
            lock (Sync) File.AppendAllText(System.IO.Path.Combine(Device.DataDir, "logcat.txt"), line);
            return line.Length;
        }
    }
}
