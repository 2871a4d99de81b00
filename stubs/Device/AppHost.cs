// Stand-in for the Android device's host side: starts the HuntServer, launches the app as Android does (MainLauncher, Setup, HuntApp) pointed at it through the app's test hook, prints the screen and performs taps, typing, back, pushes and links.
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using Android.App;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Firebase.Messaging;
using Google.Android.Material.Navigation;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;
using MvvmCross;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Views;
using Newtonsoft.Json.Linq;
using Selrerix.Hunt.Droid.Infrastructure;
using Selrerix.Hunt.Droid.Views.MainViews;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.Shared.Droid.Views;
using Activity = Android.App.Activity;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace DeviceHost;

/// <summary>One app at a time (the device is static): StartServer, Start, then the user's actions, each followed by Settle; Stop, and Start again.</summary>
public static class AppHost
{
    static int _httpInFlight;
    static int _externalShown;
    static bool _started, _watching;
    static string _serverUrl;
    static string _pick;

    /// <summary>What the app's test hook answered (its website and API roots).</summary>
    public static string ServerConfig { get; private set; }

    /// <summary>Starts `dotnet HuntServer.dll --port 0` next to this assembly and returns it with the URL it prints.</summary>
    public static (Process Process, string Url) StartServer()
    {
        var psi = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
        foreach (var a in new[] { Path.Combine(AppContext.BaseDirectory, "HuntServer.dll"), "--port", "0" }) psi.ArgumentList.Add(a);
        var server = Process.Start(psi);
        AppDomain.CurrentDomain.ProcessExit += (_, _) => { try { server.Kill(true); } catch (InvalidOperationException) { } };
        for (string line; (line = server.StandardOutput.ReadLine()) != null;)
        {
            var m = Regex.Match(line, @"HuntServer listening on (\S+)");
            if (!m.Success) continue;
            Task.Run(() => { for (string l; (l = server.StandardOutput.ReadLine()) != null;) Console.WriteLine("[server] " + l); });
            return (server, m.Groups[1].Value);
        }
        throw new InvalidOperationException("HuntServer ended without printing its address.");
    }

    /// <summary>
    /// Data folder ($SELRERIX_DEVICE_DATA, else a fresh temp folder), MvvmCross setup (the app's Setup registers its
    /// services), the test hook pointing the configuration at the server before any server call, then the launcher.
    /// With fingerprint, the device has a fingerprint sensor whose enrolled finger accepts.
    /// </summary>
    public static Activity Start(string serverUrl, string dataDir = null, bool fingerprint = false)
    {
        if (_started) throw new InvalidOperationException("The app is already started: Stop it first.");
        _started = true;
        _serverUrl = serverUrl;
        // A new process: nothing left of an app set up before in this one.
        Device.Reset();
        Device.Biometrics = fingerprint;
        MvxAndroidSetupSingleton.Reset();
        dataDir ??= Environment.GetEnvironmentVariable("SELRERIX_DEVICE_DATA") is { Length: > 0 } d ? d : Path.Combine(Path.GetTempPath(), "selrerix-device-" + Guid.NewGuid().ToString("N")[..8]);
        Device.DataDir = dataDir;
        Microsoft.Maui.DeviceStandIn.Reset(Device.DataDir);
        Device.QueueMainThread = true;
        if (!_watching) { _watching = true; DiagnosticListener.AllListeners.Subscribe(new HttpWatch()); }
        LoadReferences(typeof(MainActivity).Assembly, new HashSet<string>());
        Run(() =>
        {
            MvxAndroidSetupSingleton.EnsureSingletonAvailable(Device.Application).EnsureInitialized();
            ServerConfig = TestsConfiguration.EnableTestsServer(serverUrl);
            Device.Launch();
        });
        return Device.Top;
    }

    /// <summary>The app's process ends: activities finish, then the device, MvvmCross's setup and container and the app's log are reset, so Start can run again (with a new data folder).</summary>
    public static void Stop()
    {
        if (!_started) return;
        Run(Device.Reset);
        MvxAndroidSetupSingleton.Reset();
        Serilog.Log.CloseAndFlush();
        ServerConfig = null;
        _pick = null;
        _externalShown = 0;
        _started = false;
    }

    // The APK holds all of the app's assemblies: load them so lookups over loaded assemblies see every view.
    static void LoadReferences(System.Reflection.Assembly assembly, HashSet<string> seen)
    {
        foreach (var name in assembly.GetReferencedAssemblies().Where(n => seen.Add(n.Name)))
            try { LoadReferences(System.Reflection.Assembly.Load(name), seen); } catch (FileNotFoundException) { }
    }

    /// <summary>Runs a user action on the main thread (awaits in it continue there), then lets the app settle.</summary>
    public static void Run(Action action)
    {
        var previous = SynchronizationContext.Current;
        SynchronizationContext.SetSynchronizationContext(Application.SynchronizationContext);
        try
        {
            Settle();
            var (timers, pick) = (System.Threading.Timer.ActiveCount, _pick);
            if (pick != null) { FilePicker.NextPicks.Enqueue(pick); MediaPicker.NextPhotos.Enqueue(pick); }
            action();
            Settle(timers: timers);
            // Once the app has picked the file, the other picker's copy is dropped.
            if (pick != null && !(FilePicker.NextPicks.TryDequeue(out _) & MediaPicker.NextPhotos.TryDequeue(out _))) _pick = null;
        }
        finally { SynchronizationContext.SetSynchronizationContext(previous); }
    }

    /// <summary>
    /// Runs queued main-thread work until none is queued and no HTTP request is open for quietMs, and no timer started
    /// since there were `timers` (the app's timed work, e.g. a 500 ms debounce) is pending, waiting at most a second for those;
    /// a timer that starts or ends in the first two seconds counts as work (what it runs may start a request a moment later).
    /// </summary>
    public static void Settle(int quietMs = 300, int maxMs = 20000, long timers = long.MaxValue)
    {
        var total = Stopwatch.StartNew();
        var quiet = Stopwatch.StartNew();
        for (var last = timers; total.ElapsedMilliseconds < maxMs;)
        {
            var count = timers == long.MaxValue ? timers : System.Threading.Timer.ActiveCount;
            if (Device.RunPending() > 0 || Volatile.Read(ref _httpInFlight) > 0 || (count != last && total.ElapsedMilliseconds < 2000)) quiet.Restart();
            else if (quiet.ElapsedMilliseconds >= quietMs && (count <= timers || quiet.ElapsedMilliseconds >= 1000)) return;
            last = count;
            Thread.Sleep(10);
        }
    }

    public static void Tap(string what) => Run(() =>
    {
        if (Device.Dialogs.LastOrDefault() is AlertDialog alert)
        {
            foreach (var which in new[] { AlertDialog.ButtonPositive, AlertDialog.ButtonNegative, AlertDialog.ButtonNeutral })
                if (Same(alert.GetButtonText(which), what)) { alert.PressButton(which); return; }
            var index = alert.Items.ToList().FindIndex(i => Same(i, what));
            if (index >= 0) { alert.ClickItem(index); return; }
        }
        var views = Shown().ToList();
        if (Device.Dialogs.Count == 0 && !views.Any(v => Same(IdName(v.Id), what)))
        {
            foreach (var nav in views.OfType<NavigationBarView>())
                if (nav.Menu.Items.FirstOrDefault(i => i.IsVisible && (Same(IdName(i.ItemId), what) || Same(i.TitleFormatted, what))) is IMenuItem tab) { nav.SelectedItemId = tab.ItemId; return; }
            if (Device.Top?.OptionsMenu?.Items.FirstOrDefault(i => i.IsVisible && (Same(IdName(i.ItemId), what) || Same(i.TitleFormatted, what))) is IMenuItem option) { Device.Top.PerformOptionsItemSelected(option.ItemId); return; }
        }
        if (!views.Any(v => Same(IdName(v.Id), what) || Same(Text(v), what)) && Device.Notifications.FirstOrDefault(n => Same(n.Title, what) || Same(n.Text, what)) is Notification notification) { NotificationManager.Tap(notification); return; }
        Click(views, what);
    });

    /// <summary>
    /// A tap on the view matching by id name, else by text (clickable ones first), else containing the text; it goes up
    /// to the first view that handles clicks (e.g. a list item's row).
    /// </summary>
    static void Click(List<View> views, string what)
    {
        var candidates = views.Where(v => Same(IdName(v.Id), what)).Concat(views.Where(v => Same(Text(v), what)).OrderBy(v => v.Clickable ? 0 : 1))
            .Concat(views.Where(v => Text(v)?.Contains(what, StringComparison.OrdinalIgnoreCase) == true)).ToList();
        if (candidates.Count == 0) throw new ArgumentException($"Nothing to tap: {what}");
        foreach (var view in candidates)
            for (var v = view; v != null; v = v.Parent as View)
                if (v.PerformClick()) return;
        throw new ArgumentException($"{Describe(candidates[0])} does not react to a tap");
    }

    /// <summary>A tap on a list's item, or on a view (id name or text) inside it; "-" is the first list without an id.</summary>
    public static void Item(string listId, int index, string what = null) => Run(() =>
    {
        if (listId == "map" && Maps().FirstOrDefault()?.Map is { } map)
        {
            if (index < 0 || index >= map.Markers.Count) throw new ArgumentException($"map has {map.Markers.Count} markers");
            map.ClickMarker(map.Markers[index]);
            return;
        }
        var list = Shown().OfType<RecyclerView>().FirstOrDefault(v => Same(IdName(v.Id) ?? "-", listId)) ?? throw new ArgumentException($"No list {listId}");
        if (index < 0 || index >= list.ViewHolders.Count) throw new ArgumentException($"{listId} has {list.ViewHolders.Count} items");
        if (what == null) list.TapItem(index);
        else Click(Visible(list.ViewHolders[index].ItemView).ToList(), what);
    });

    /// <summary>Types into the field with this id name (or, for fields without an id, this hint).</summary>
    public static void Type(string id, string text) => Run(() =>
    {
        var views = Shown().ToList();
        var view = views.FirstOrDefault(v => Same(IdName(v.Id), id))
            ?? views.FirstOrDefault(v => Same((v as TextView)?.Hint ?? (v as AndroidX.AppCompat.Widget.SearchView)?.QueryHint, id)) ?? throw new ArgumentException($"No field {id}");
        view.RequestFocus();
        if (view is AndroidX.AppCompat.Widget.SearchView search) search.SetQuery(text, false);
        else if (view is TextView field) field.Text = text;
        else if (view is Com.Goodiebag.Pinview.Pinview pin) pin.Value = text;
        else throw new ArgumentException($"{Describe(view)} takes no text");
    });

    public static void Back() => Run(Device.Back);

    /// <summary>The file of this machine that the app's next file or photo pick gets (the user picks it when the app asks).</summary>
    public static void Pick(string path) => _pick = File.Exists(path) ? Path.GetFullPath(path) : throw new ArgumentException($"No file {path}");

    /// <summary>A push arriving: the JSON object's fields are the message data, handed to the app's messaging service.</summary>
    public static void Push(string json) => Run(() => FirebaseMessagingService.Deliver(new RemoteMessage(
        JObject.Parse(json).Properties().ToDictionary(p => p.Name, p => p.Value.Type == JTokenType.String ? (string)p.Value : p.Value.ToString(Newtonsoft.Json.Formatting.None)))));

    /// <summary>A tap on a link: the app takes its app links; a page of the app's website (the server) opens in the browser, which follows the site's redirect (the billing return goes on into the app).</summary>
    public static void Link(string url)
    {
        if (_serverUrl != null && url.StartsWith(_serverUrl, StringComparison.OrdinalIgnoreCase))
        {
            using var browser = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
            using var page = browser.GetAsync(url).GetAwaiter().GetResult();
            if (page.Headers.Location != null) url = page.Headers.Location.ToString();
        }
        Run(() => Device.OpenLink(url));
    }

    /// <summary>The top activity (its fragments and options), dialogs on top, the app's notice and progress, posted notifications and intents to other apps.</summary>
    public static string Screen()
    {
        var sb = new StringBuilder();
        var top = Device.Top;
        sb.AppendLine(top == null ? "== no activity (the app is closed)" : $"== {top.GetType().Name}{Model(top)}");
        if (top is FragmentActivity fa)
            foreach (var f in fa.SupportFragmentManager.Fragments.Where(f => f is not DialogFragment))
                sb.AppendLine($"   fragment {f.GetType().Name}{Model(f)}");
        if (top != null) Dump(sb, top.Window.DecorView, 1);
        foreach (var map in Maps())
            for (int i = 0; i < map.Map.Markers.Count; i++)
                sb.AppendLine($"   map marker [{i}] {map.Map.Markers[i].Title ?? $"{map.Map.Markers[i].Position.Latitude:0.###}, {map.Map.Markers[i].Position.Longitude:0.###}"}");
        foreach (var option in top?.OptionsMenu?.Items.Where(i => i.IsVisible) ?? [])
            sb.AppendLine($"   option {IdName(option.ItemId)} \"{option.TitleFormatted}\"{(option.IsEnabled ? "" : " [disabled]")}");
        foreach (var dialog in Device.Dialogs)
        {
            var fragment = (top as FragmentActivity)?.SupportFragmentManager.Fragments.OfType<DialogFragment>().FirstOrDefault(f => f.Dialog == dialog);
            sb.AppendLine($"-- dialog {(fragment != null ? fragment.GetType().Name + Model(fragment) : dialog.GetType().Name)}");
            if (dialog is DatePickerDialog dp) sb.AppendLine($"   \"{dp.Title}\" {dp.DatePicker.DateTime:yyyy-MM-dd} (type a date)");
            if (dialog is AlertDialog a)
            {
                if (a.Title != null || a.Message != null) sb.AppendLine($"   \"{a.Title}\" \"{a.Message}\"");
                for (int i = 0; i < a.Items.Count; i++) sb.AppendLine($"   [{i}] {a.Items[i]}{(i == a.CheckedItem ? " [checked]" : "")}");
                foreach (var which in new[] { AlertDialog.ButtonNegative, AlertDialog.ButtonNeutral, AlertDialog.ButtonPositive })
                    if (a.GetButtonText(which) is string b) sb.AppendLine($"   button \"{b}\"");
            }
            Dump(sb, dialog.Window.DecorView, 1);
        }
        if (Mvx.IoCProvider?.TryResolve(out IUserInteractionService ui) == true)
        {
            if (ui.NotificationType.ToString() != "None" && Device.Dialogs.Any(d => d is NotificationDialog)) sb.AppendLine($"-- notice {ui.NotificationType}: {string.Join(" / ", ui.NotificationMessasges)}");
            if (ui.IsInProgress) sb.AppendLine($"-- progress \"{ui.ProgressMessage}\"");
        }
        foreach (var n in Device.Notifications) sb.AppendLine($"-- notification \"{n.Title}\" \"{n.Text}\"");
        var external = Device.ExternalIntents;
        for (; _externalShown < external.Count; _externalShown++)
            sb.AppendLine($"-- sent to another app: {external[_externalShown].Action} {external[_externalShown].Data}");
        return sb.ToString();
    }

    static void Dump(StringBuilder sb, View view, int depth)
    {
        if (view.Visibility != ViewStates.Visible) return;
        if (Describe(view) is string line) { sb.Append(' ', depth * 2).AppendLine(line); depth++; }
        switch (view)
        {
            case RecyclerView list:
                for (int i = 0; i < list.ViewHolders.Count; i++)
                    sb.Append(' ', depth * 2).AppendLine($"[{i}] {string.Join(" | ", Texts(list.ViewHolders[i].ItemView))}");
                break;
            case NavigationBarView nav:
                foreach (var item in nav.Menu.Items.Where(i => i.IsVisible))
                    sb.Append(' ', depth * 2).AppendLine($"{IdName(item.ItemId)} tab \"{item.TitleFormatted}\"{(nav.SelectedItemId == item.ItemId ? " [selected]" : "")}");
                break;
            case ViewGroup group:
                foreach (var child in group.Children.ToList()) Dump(sb, child, depth);
                break;
        }
    }

    /// <summary>"id Kind "text" [state]" for views with an id, a text or a state; null for plain containers.</summary>
    static string Describe(View v)
    {
        var id = IdName(v.Id);
        var text = Text(v);
        var state = new List<string>();
        if (v is CompoundButton c) state.Add(c.Checked ? "checked" : "unchecked");
        if (!v.Enabled) state.Add("disabled");
        if (v is EditText e && e.Text.Length == 0 && !string.IsNullOrEmpty(e.Hint)) state.Add($"hint \"{e.Hint}\"");
        if (v is RecyclerView list) state.Add($"{list.ViewHolders.Count} items");
        if (id == null && string.IsNullOrEmpty(text) && state.Count == 0) return null;
        return $"{id ?? "-"} {v.GetType().Name}{(string.IsNullOrEmpty(text) ? "" : $" \"{text}\"")}{(state.Count > 0 ? $" [{string.Join(", ", state)}]" : "")}";
    }

    static string Text(View v) => v switch
    {
        TextView t => t.Text.Replace("\n", "\\n"),
        AndroidX.AppCompat.Widget.SearchView s => s.Query,
        AndroidX.AppCompat.Widget.Toolbar t => t.Title,
        _ => null
    };

    static IEnumerable<string> Texts(View v) => v.Visibility != ViewStates.Visible ? []
        : v is ViewGroup g ? g.Children.ToList().SelectMany(Texts)
        : v is CompoundButton c ? [$"{Text(v)} [{(c.Checked ? "checked" : "unchecked")}]".TrimStart()]
        : Text(v) is { Length: > 0 } t ? [t] : [];

    static string IdName(int id) => id > 0 || id < -1 ? ResourceIdManager.NameOf(id) : null;

    static string Model(object view) => (view as IMvxView)?.ViewModel is { } vm ? $" ({vm.GetType().Name})" : "";

    static bool Same(string a, string b) => a != null && string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);

    /// <summary>The shown maps of the top activity's fragments and their child fragments (`item map <i>` taps a marker).</summary>
    static IEnumerable<Android.Gms.Maps.SupportMapFragment> Maps()
    {
        return Device.Top is FragmentActivity fa ? In(fa.SupportFragmentManager) : [];
        static IEnumerable<Android.Gms.Maps.SupportMapFragment> In(FragmentManager fm) => fm.Fragments.SelectMany(f =>
            (f is Android.Gms.Maps.SupportMapFragment m && f.View?.IsShown == true ? [m] : Enumerable.Empty<Android.Gms.Maps.SupportMapFragment>()).Concat(In(f.ChildFragmentManager)));
    }

    /// <summary>Visible views of the top dialog, else of the top activity.</summary>
    static IEnumerable<View> Shown()
    {
        var root = Device.Dialogs.LastOrDefault()?.Window.DecorView ?? Device.Top?.Window.DecorView;
        return root == null ? [] : Visible(root);
    }

    static IEnumerable<View> Visible(View v) => v.Visibility != ViewStates.Visible ? []
        : v is ViewGroup g ? g.Children.ToList().SelectMany(Visible).Prepend(v) : [v];

    /// <summary>Counts HttpClient requests in flight (the app's server calls), so Settle waits for their answers.</summary>
    sealed class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
    {
        public void OnNext(DiagnosticListener listener)
        {
            if (listener.Name == "HttpHandlerDiagnosticListener") listener.Subscribe(this);
        }
        public void OnNext(KeyValuePair<string, object> e)
        {
            if (e.Key == "System.Net.Http.HttpRequestOut.Start") Interlocked.Increment(ref _httpInFlight);
            else if (e.Key == "System.Net.Http.HttpRequestOut.Stop") Interlocked.Decrement(ref _httpInFlight);
        }
        public void OnCompleted() { }
        public void OnError(Exception error) { }
    }
}
