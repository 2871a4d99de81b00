// Stand-in for Android.App (Mono.Android) plus the small "device" that drives it: activities get their lifecycle calls, StartActivity creates the target activity and keeps a back stack.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Lifecycle;

namespace Android.App
{
    /// <summary>
    /// The phone: one app process with its activity back stack, shown dialogs, posted notifications,
    /// intents handed to other apps, granted permissions and a main-thread queue.
    /// </summary>
    public static class Device
    {
        static readonly List<Activity> Stack = new();
        static readonly List<Dialog> Shown = new();
        static readonly List<Intent> External = new();
        static readonly ConcurrentQueue<Action> Queue = new();
        static readonly HashSet<string> Granted = new();
        static Application _application;
        static string _dataDir;
        static bool _processResumed;

        /// <summary>Where files, preferences, keys and logcat live: $SELRERIX_DEVICE_DATA, else a folder in the temp dir.</summary>
        public static string DataDir
        {
            get => _dataDir ??= Directory.CreateDirectory(Environment.GetEnvironmentVariable("SELRERIX_DEVICE_DATA") is { Length: > 0 } d ? d : Path.Combine(Path.GetTempPath(), "selrerix-device")).FullName;
            set => _dataDir = Directory.CreateDirectory(value).FullName;
        }
        /// <summary>
        /// Always a plain Application, built on first use. No subclass of the app is created, and
        /// OnCreate is not called. Android instead creates the manifest's application class and
        /// calls onCreate before any activity starts.
        /// </summary>
        public static Application Application => _application ??= new Application();
        public static IReadOnlyList<Activity> Activities { get { lock (Stack) return Stack.ToList(); } }
        public static Activity Top { get { lock (Stack) return Stack.LastOrDefault(a => !a.IsFinishing); } }
        public static Context CurrentContext => (Context)Top ?? Application;
        public static View Focused { get; internal set; }
        /// <summary>Dialogs on screen, last one on top.</summary>
        public static IReadOnlyList<Dialog> Dialogs { get { lock (Shown) return Shown.ToList(); } }
        /// <summary>Intents no activity of the app handles (browser, store, share, other apps), in order.</summary>
        public static IReadOnlyList<Intent> ExternalIntents { get { lock (External) return External.ToList(); } }
        public static IReadOnlyList<Notification> Notifications => NotificationManager.Instance.Posted;
        /// <summary>Whether permission requests are granted (otherwise denied).</summary>
        public static bool GrantPermissions { get; set; } = true;
        /// <summary>Whether the device has an enrolled fingerprint that accepts.</summary>
        public static bool Biometrics { get; set; }
        /// <summary>The Google account's id token the one-tap picker returns (null: the user cancels).</summary>
        public static string GoogleIdToken { get; set; }
        /// <summary>The Facebook access token the Facebook login returns (null: the user cancels).</summary>
        public static string FacebookAccessToken { get; set; }
        /// <summary>false (default): posted work runs at once on the posting thread; true: it waits for RunPending.</summary>
        public static bool QueueMainThread { get; set; }
        /// <summary>Errors thrown by posted work.</summary>
        public static event EventHandler<Exception> PostedError;

        internal static void DialogShown(Dialog d) { lock (Shown) { Shown.Remove(d); Shown.Add(d); } }
        internal static void DialogHidden(Dialog d) { lock (Shown) Shown.Remove(d); }
        public static bool IsGranted(string permission) { lock (Granted) return Granted.Contains(permission); }
        internal static Permission Request(string permission)
        {
            lock (Granted) { if (GrantPermissions) Granted.Add(permission); return Granted.Contains(permission) ? Permission.Granted : Permission.Denied; }
        }

        static IEnumerable<Type> ActivityTypes => AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
            .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
            .Where(t => typeof(Activity).IsAssignableFrom(t) && !t.IsAbstract && t.GetCustomAttribute<ActivityAttribute>() != null);

        /// <summary>The activity class an intent starts: its component, else the activity whose [IntentFilter] matches action, scheme, host and path.</summary>
        public static Type ResolveActivity(Intent intent)
        {
            if (intent.Component != null) return intent.Component;
            return ActivityTypes.FirstOrDefault(t => t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Matches(intent)));
        }

        /// <summary>Starts the app the way the launcher does: the [Activity(MainLauncher = true)] activity.</summary>
        public static Activity Launch()
        {
            var main = ActivityTypes.FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>().MainLauncher)
                ?? throw new InvalidOperationException("No activity has MainLauncher = true.");
            return StartActivity(new Intent(Application, main).SetAction(Intent.ActionMain).AddFlags(ActivityFlags.NewTask), null);
        }

        /// <summary>Opens a URL the way a tap on a link in another app does (app links, auth callbacks).</summary>
        public static Activity OpenLink(string url) => StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)).AddFlags(ActivityFlags.NewTask), null);

        public static Activity StartActivity(Intent intent, Context from, int requestCode = -1)
        {
            var type = ResolveActivity(intent);
            // An intent that no activity of the app resolves is only recorded, and null is
            // returned. ActivityNotFoundException is never thrown here, whatever the intent.
            if (type == null) { lock (External) External.Add(intent); return null; }
            var attr = type.GetCustomAttribute<ActivityAttribute>();
            var mode = attr?.LaunchMode ?? LaunchMode.Multiple;
            var flags = intent.Flags;
            var caller = from as Activity ?? Top;
            Activity existing;
            lock (Stack) existing = Stack.LastOrDefault(a => a.GetType() == type && !a.IsFinishing);

            if (flags.HasFlag(ActivityFlags.NewTask) && flags.HasFlag(ActivityFlags.ClearTask))
                foreach (var a in Activities) Finish(a, false);
            else if (existing != null && (mode is LaunchMode.SingleTask or LaunchMode.SingleInstance || flags.HasFlag(ActivityFlags.ClearTop)
                     || ((mode == LaunchMode.SingleTop || flags.HasFlag(ActivityFlags.SingleTop)) && existing == Top)))
            {
                foreach (var a in Activities.SkipWhile(a => a != existing).Skip(1).Reverse()) Finish(a, false);
                bool reuse = mode != LaunchMode.Multiple || flags.HasFlag(ActivityFlags.SingleTop) || !flags.HasFlag(ActivityFlags.ClearTop);
                if (reuse)
                {
                    if (existing.State == Lifecycle.State.Resumed) existing.PerformPause();
                    existing.PerformNewIntent(intent);
                    if (existing.State != Lifecycle.State.Started) existing.PerformRestart();
                    existing.PerformResume();
                    UpdateProcess();
                    return existing;
                }
                Finish(existing, false);
            }

            var previous = Top;
            previous?.PerformPause();
            var activity = (Activity)Activator.CreateInstance(type, true);
            activity.Intent = intent;
            if (requestCode >= 0) { activity.ResultTo = caller; activity.RequestCode = requestCode; }
            lock (Stack) Stack.Add(activity);
            activity.PerformCreate(null);
            if (!activity.IsFinishing)
            {
                activity.PerformStart();
                activity.PerformPostCreate(null);
                activity.PerformResume();
            }
            if (previous != null && !previous.IsFinishing && Top != previous)
            {
                previous.PerformStop();
                if (previous.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true || previous.Intent?.Flags.HasFlag(ActivityFlags.NoHistory) == true)
                    Finish(previous, false);
            }
            if (activity.IsFinishing && activity.State != Lifecycle.State.Destroyed) Finish(activity, true);
            UpdateProcess();
            return activity;
        }

        internal static void Finish(Activity activity, bool resumeNext)
        {
            bool wasTop = activity == Top;
            activity.IsFinishing = true;
            if (activity.State == Lifecycle.State.Resumed) activity.PerformPause();
            if (activity.State == Lifecycle.State.Started) activity.PerformStop();
            if (activity.State != Lifecycle.State.Destroyed) activity.PerformDestroy();
            lock (Stack) Stack.Remove(activity);
            foreach (var d in Dialogs.Where(d => d.Context == activity)) d.Dismiss();
            var next = Top;
            if (next != null && activity.ResultTo == next && activity.RequestCode >= 0)
                next.PerformActivityResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
            if (wasTop && resumeNext && next != null && next.State != Lifecycle.State.Resumed)
            {
                if (next.State != Lifecycle.State.Started) next.PerformRestart();
                next.PerformResume();
            }
            UpdateProcess();
        }

        /// <summary>The back key: closes the top dialog if it is cancelable, else goes to the top activity.</summary>
        public static void Back()
        {
            if (Dialogs.LastOrDefault() is Dialog d) { if (d.IsCancelable) d.Cancel(); return; }
            Top?.OnBackPressed();
        }

        /// <summary>
        /// The phone switched off and on, for a new app process: activities finished (top first), dialogs, queued
        /// work, notifications, handed-out intents, permissions and the process lifecycle cleared; a new Application
        /// and data folder (DataDir) on next use; the sign-in answers back to their defaults.
        /// </summary>
        public static void Reset()
        {
            foreach (var a in Activities.AsEnumerable().Reverse()) Run(() => Finish(a, false));
            foreach (var d in Dialogs) Run(d.Dismiss);
            Queue.Clear();
            NotificationManager.Instance.CancelAll();
            foreach (var c in NotificationManager.Instance.NotificationChannels) NotificationManager.Instance.DeleteNotificationChannel(c.Id);
            lock (External) External.Clear();
            lock (Granted) Granted.Clear();
            ProcessLifecycleOwner.Instance.Reset();
            _processResumed = false;
            _application = null;
            _dataDir = null;
            Focused = null;
            GrantPermissions = true;
            Biometrics = false;
            GoogleIdToken = FacebookAccessToken = null;
        }

        /// <summary>The home key and coming back: the top activity is paused and stopped, then restarted and resumed.</summary>
        public static void MoveToBackground() { Top?.PerformPause(); Top?.PerformStop(); UpdateProcess(); }
        public static void BringToForeground()
        {
            if (Top is Activity a && a.State != Lifecycle.State.Resumed) { a.PerformRestart(); a.PerformResume(); }
            UpdateProcess();
        }

        static void UpdateProcess()
        {
            bool resumed = Top?.State == Lifecycle.State.Resumed;
            if (resumed == _processResumed) return;
            _processResumed = resumed;
            ProcessLifecycleOwner.Instance.Dispatch(resumed ? Lifecycle.Event.OnStart : Lifecycle.Event.OnPause);
            ProcessLifecycleOwner.Instance.Dispatch(resumed ? Lifecycle.Event.OnResume : Lifecycle.Event.OnStop);
        }

        /// <summary>Work for the main thread: runs at once (or queued when QueueMainThread is set).</summary>
        public static void Post(Action action)
        {
            if (QueueMainThread) { Queue.Enqueue(action); return; }
            Run(action);
        }
        public static void PostDelayed(Action action, long delayMillis) => Task.Delay(TimeSpan.FromMilliseconds(Math.Max(0, delayMillis))).ContinueWith(_ => Post(action));
        /// <summary>Runs queued main-thread work; returns how many items ran.</summary>
        public static int RunPending()
        {
            int n = 0;
            while (Queue.TryDequeue(out var a)) { Run(a); n++; }
            return n;
        }
        static void Run(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                Util.Log.Error("Device", e.ToString());
                if (PostedError == null) Console.Error.WriteLine(e); else PostedError(null, e);
            }
        }

        internal sealed class MainThreadContext : SynchronizationContext
        {
            /// <summary>
            /// Post runs the callback at once on the calling thread, unless Device.QueueMainThread
            /// is set. Send also runs on the caller's thread. On Android, this context queues work
            /// to the main looper instead.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) => Device.Post(() => d(state));
            public override void Send(SendOrPostCallback d, object state) => d(state);
        }
    }

    public class Application : ContextWrapper
    {
        public Application() { }
        protected Application(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public static Context Context => Device.Application;
        public static SynchronizationContext SynchronizationContext { get; } = new Device.MainThreadContext();
        public virtual void OnCreate() { }
    }

    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    public class ContextThemeWrapper : ContextWrapper
    {
        public ContextThemeWrapper() { }
        protected ContextThemeWrapper(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    public class Activity : ContextThemeWrapper
    {
        LayoutInflater _inflater;
        readonly ViewGroup _content;
        public Activity()
        {
            var decor = new Android.Widget.FrameLayout(this);
            _content = new Android.Widget.FrameLayout(this) { Id = Android.Resource.Id.Content };
            decor.AddView(_content);
            Window = new Window(this, decor);
        }
        protected Activity(IntPtr handle, JniHandleOwnership transfer) : this() { }

        public Intent Intent { get; set; }
        public Application Application => Device.Application;
        public Window Window { get; }
        public virtual LayoutInflater LayoutInflater => _inflater ??= new LayoutInflater(this);
        public MenuInflater MenuInflater => new(this);
        /// <summary>The options menu (toolbar items), built after the activity is created.</summary>
        public Menu OptionsMenu { get; private set; }
        public string Title { get; set; }
        public bool IsFinishing { get; internal set; }
        public bool IsDestroyed => State == Lifecycle.State.Destroyed;
        public Lifecycle.State State { get; private set; } = Lifecycle.State.Initialized;
        internal Activity ResultTo;
        internal int RequestCode = -1;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnPostCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPostResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
        public virtual void OnConfigurationChanged(Configuration newConfig) { }
        public virtual void OnBackPressed() => Finish();
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        internal virtual void PerformCreate(Bundle state) { State = Lifecycle.State.Created; OnCreate(state); }
        internal virtual void PerformPostCreate(Bundle state) { OnPostCreate(state); InvalidateOptionsMenu(); }
        internal virtual void PerformStart() { State = Lifecycle.State.Started; OnStart(); }
        internal void PerformRestart() { OnRestart(); PerformStart(); }
        internal virtual void PerformResume() { State = Lifecycle.State.Resumed; OnResume(); OnPostResume(); }
        internal virtual void PerformPause() { State = Lifecycle.State.Started; OnPause(); }
        /// <summary>
        /// The Bundle given to OnSaveInstanceState is dropped. Every PerformCreate call in this
        /// stub gets null, so saved state never comes back, unlike an activity that Android
        /// recreates.
        /// </summary>
        internal virtual void PerformStop() { State = Lifecycle.State.Created; OnSaveInstanceState(new Bundle()); OnStop(); }
        internal virtual void PerformDestroy() { State = Lifecycle.State.Destroyed; OnDestroy(); }
        internal void PerformNewIntent(Intent intent) { Intent = intent; OnNewIntent(intent); }
        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);
        internal void PerformRequestPermissionsResult(int requestCode, string[] permissions, Permission[] results) => OnRequestPermissionsResult(requestCode, permissions, results);

        /// <summary>Rebuilds the options menu (OnCreateOptionsMenu and menu providers).</summary>
        public void InvalidateOptionsMenu()
        {
            var menu = new Menu();
            OnCreateOptionsMenu(menu);
            OptionsMenu = menu;
            ShowActionViews(menu);
        }
        /// <summary>Where the toolbar shows the items' action views (e.g. a SearchView); a plain activity has no toolbar.</summary>
        internal virtual void ShowActionViews(Menu menu) { }
        /// <summary>What a tap on a toolbar item (or the up arrow: Android.Resource.Id.Home) does.</summary>
        public virtual bool PerformOptionsItemSelected(int itemId)
        {
            var item = OptionsMenu?.FindItem(itemId) ?? new Menu().Add(0, itemId, 0, null);
            return item.IsEnabled && OnOptionsItemSelected(item);
        }

        public virtual void SetContentView(int layoutResID) => SetContentView(LayoutInflater.Inflate(layoutResID, _content, false));
        public virtual void SetContentView(View view)
        {
            _content.RemoveAllViews();
            _content.AddView(view);
        }
        /// <summary>The view set with SetContentView.</summary>
        public View ContentView => _content.GetChildAt(0);
        public View FindViewById(int id) => Window.DecorView.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
        public void Finish() => Device.Finish(this, true);
        public void FinishAffinity() { foreach (var a in Device.Activities) Device.Finish(a, false); }
        public void SetResult(Result resultCode) => SetResult(resultCode, null);
        public void SetResult(Result resultCode, Intent data) { ResultCode = resultCode; ResultData = data; }
        public override void StartActivity(Intent intent) => Device.StartActivity(intent, this);
        public void StartActivityForResult(Intent intent, int requestCode) => Device.StartActivity(intent, this, requestCode);
        /// <summary>A pending intent of another app (e.g. Google's account picker): its answer comes back through OnActivityResult.</summary>
        public void StartIntentSenderForResult(IntentSender intent, int requestCode, Intent fillInIntent, ActivityFlags flagsMask, ActivityFlags flagsValues, int extraFlags, Bundle options)
        {
            // Only an IntentSender made by PendingIntent.ForResult has an Answer. One taken from
            // GetActivity throws here, whereas Android would launch that sender's activity.
            if (intent?.Answer == null) throw new IntentSender.SendIntentException();
            // The result comes back through posted work with no other activity started, and there
            // is no user interaction.
            Device.Post(() => { var (result, data) = intent.Answer(); PerformActivityResult(requestCode, result, data); });
        }
        public void RunOnUiThread(Action action) => Device.Post(action);
        /// <summary>
        /// No permission dialog is shown in this stub. Each permission is granted or denied at once
        /// from Device.GrantPermissions, and the result is posted back.
        /// </summary>
        public void RequestPermissions(string[] permissions, int requestCode) => Device.Post(() =>
            PerformRequestPermissionsResult(requestCode, permissions, permissions.Select(Device.Request).ToArray()));
        public override string ToString() => GetType().Name;
    }

    public class Service : ContextWrapper
    {
        public Application Application => Device.Application;
        public virtual void OnCreate() { }
        public virtual void OnDestroy() { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public string Name { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public bool Exported { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
    }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public string Name { get; set; }
        public bool Exported { get; set; }
    }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
        public string DataHost { get; set; }
        public string[] DataHosts { get; set; }
        public string DataPath { get; set; }
        public string[] DataPaths { get; set; }
        public string DataPathPrefix { get; set; }
        public bool AutoVerify { get; set; }
        internal bool Matches(Intent intent)
        {
            // Categories are not checked in this stub. Android also requires the intent's
            // categories to be in the filter, including CATEGORY_DEFAULT for an implicit
            // startActivity.
            if (!Actions.Contains(intent.Action)) return false;
            var uri = intent.Data;
            if (DataScheme == null) return uri == null;
            // The scheme is compared case-insensitively in this stub. Android's intent-filter
            // scheme and host matching is case-sensitive.
            if (uri == null || !string.Equals(uri.Scheme, DataScheme, StringComparison.OrdinalIgnoreCase)) return false;
            var hosts = (DataHosts ?? Array.Empty<string>()).Append(DataHost).Where(h => h != null).ToList();
            if (hosts.Count > 0 && !hosts.Contains(uri.Host, StringComparer.OrdinalIgnoreCase)) return false;
            var paths = (DataPaths ?? Array.Empty<string>()).Append(DataPath).Where(p => p != null).ToList();
            // When both exact paths and a DataPathPrefix are given, a path must satisfy both.
            // Android accepts a match on any one of the filter's path entries.
            return (paths.Count == 0 || paths.Contains(uri.Path)) && (DataPathPrefix == null || uri.Path?.StartsWith(DataPathPrefix) == true);
        }
    }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        View _content;
        public Dialog(Context context) : this(context, 0) { }
        /// <summary>
        /// themeResId is ignored, so no theme is applied to the dialog.
        /// </summary>
        public Dialog(Context context, int themeResId)
        {
            Context = context;
            Window = new Window(context as Activity, new Android.Widget.FrameLayout(context));
        }
        public Context Context { get; }
        public Window Window { get; }
        public bool IsShowing { get; private set; }
        public bool IsCancelable { get; private set; } = true;
        public View ContentView => _content;
        public event EventHandler ShowEvent;
        public event EventHandler DismissEvent;
        public event EventHandler CancelEvent;
        internal IDialogInterfaceOnCancelListener CancelListener;
        public void SetCancelable(bool flag) => IsCancelable = flag;
        /// <summary>
        /// Empty in this stub, since no touch outside a dialog is ever simulated. On Android it
        /// sets whether such a touch cancels the dialog.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool cancel) { }
        public virtual void SetContentView(View view)
        {
            _content = view;
            ((ViewGroup)Window.DecorView).RemoveAllViews();
            ((ViewGroup)Window.DecorView).AddView(view);
        }
        public void SetContentView(int layoutResID) => SetContentView(LayoutInflater.Inflate(layoutResID, null));
        public LayoutInflater LayoutInflater => LayoutInflater.From(Context);
        public View FindViewById(int id) => Window.DecorView.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
        protected virtual void OnCreate(Bundle savedInstanceState) { }
        bool _created;
        public virtual void Show()
        {
            if (IsShowing) return;
            if (!_created) { _created = true; OnCreate(null); }
            IsShowing = true;
            Device.DialogShown(this);
            ShowEvent?.Invoke(this, EventArgs.Empty);
        }
        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            Device.DialogHidden(this);
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }
        public void Cancel()
        {
            CancelEvent?.Invoke(this, EventArgs.Empty);
            CancelListener?.OnCancel(this);
            Dismiss();
        }
    }

    public class DatePickerDialog : Dialog
    {
        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int month, int dayOfMonth) : this(context, 0, callBack, year, month, dayOfMonth) { }
        public DatePickerDialog(Context context, int themeResId, EventHandler<DateSetEventArgs> callBack, int year, int month, int dayOfMonth) : base(context, themeResId)
        {
            DateSet += callBack;
            DatePicker = new Android.Widget.DatePicker(context);
            DatePicker.UpdateDate(year, month, dayOfMonth);
            // The picker's face on the device: the date as text (yyyy-MM-dd), OK and Cancel.
            var field = new Android.Widget.EditText(context) { Hint = "Date", Text = DatePicker.DateTime.ToString("yyyy-MM-dd") };
            // This face replaces Android's calendar or spinner picker with a text field. OK parses
            // the field as an invariant-culture date and clamps it to MinDate and MaxDate when
            // they are nonzero.
            var ok = new Android.Widget.Button(context) { Text = "OK" };
            var cancel = new Android.Widget.Button(context) { Text = "Cancel" };
            ok.Click += (_, _) =>
            {
                var d = DateTime.Parse(field.Text, System.Globalization.CultureInfo.InvariantCulture);
                if (DatePicker.MinDate != 0) d = new[] { d, DateTime.UnixEpoch.AddMilliseconds(DatePicker.MinDate).Date }.Max();
                if (DatePicker.MaxDate != 0) d = new[] { d, DateTime.UnixEpoch.AddMilliseconds(DatePicker.MaxDate).Date }.Min();
                DatePicker.UpdateDate(d.Year, d.Month - 1, d.Day);
                Set();
            };
            cancel.Click += (_, _) => Cancel();
            var face = new Android.Widget.LinearLayout(context);
            foreach (var v in new View[] { field, ok, cancel }) face.AddView(v);
            SetContentView(face);
        }
        public Android.Widget.DatePicker DatePicker { get; }
        public string Title { get; private set; }
        public event EventHandler<DateSetEventArgs> DateSet;
        public void SetTitle(string title) => Title = title;
        /// <summary>What the OK button does: picks the DatePicker's date.</summary>
        public void Set()
        {
            var d = DatePicker.DateTime;
            DateSet?.Invoke(this, new DateSetEventArgs(d.Year, d.Month - 1, d.Day));
            Dismiss();
        }
        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(int year, int month, int dayOfMonth) { Year = year; Month = month; DayOfMonth = dayOfMonth; }
            public int Year { get; }
            public int Month { get; }
            public int DayOfMonth { get; }
            public DateTime Date => new(Year, Month + 1, DayOfMonth);
        }
    }

    public enum Importance { Foreground = 100, Visible = 200, Service = 300, Cached = 400, Gone = 1000 }
    public sealed class ActivityManager : Java.Lang.Object
    {
        /// <summary>
        /// This stub always lists exactly one process, this app's, as Foreground when the top
        /// activity is resumed and Cached otherwise. Android can also report other processes and
        /// other levels such as Visible or Service.
        /// </summary>
        public IList<RunningAppProcessInfo> RunningAppProcesses => new List<RunningAppProcessInfo>
        {
            new() { ProcessName = Device.Application.PackageName, Importance = Device.Top?.State == Lifecycle.State.Resumed ? Importance.Foreground : Importance.Cached }
        };
        public sealed class RunningAppProcessInfo : Java.Lang.Object
        {
            public string ProcessName { get; set; }
            public Importance Importance { get; set; }
        }
    }

    public enum NotificationImportance { None = 0, Low = 2, Default = 3, High = 4 }
    public sealed class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance) { Id = id; Name = name; Importance = importance; }
        public string Id { get; }
        public string Name { get; }
        public NotificationImportance Importance { get; }
        /// <summary>
        /// Starts false in this stub. On Android a new NotificationChannel shows badges by default.
        /// </summary>
        public bool ShowBadge { get; private set; }
        public void SetShowBadge(bool showBadge) => ShowBadge = showBadge;
    }

    public class Notification : Java.Lang.Object
    {
        public string ChannelId { get; internal set; }
        public string Title { get; internal set; }
        public string Text { get; internal set; }
        public int SmallIcon { get; internal set; }
        public bool AutoCancel { get; internal set; }
        public PendingIntent ContentIntent { get; internal set; }
        public string Tag { get; internal set; }
        public int Id { get; internal set; }
        public override string ToString() => $"{Title}: {Text}";
    }

    /// <summary>The notification shade: posted notifications stay until cancelled or tapped.</summary>
    public sealed class NotificationManager : Java.Lang.Object
    {
        internal static readonly NotificationManager Instance = new();
        readonly List<Notification> _posted = new();
        readonly List<NotificationChannel> _channels = new();
        internal IReadOnlyList<Notification> Posted { get { lock (_posted) return _posted.ToList(); } }
        public IList<NotificationChannel> NotificationChannels { get { lock (_channels) return _channels.ToList(); } }
        /// <summary>
        /// A channel with the same id is replaced outright in this stub. Android keeps the existing
        /// channel and only updates some of its fields, such as its name.
        /// </summary>
        public void CreateNotificationChannel(NotificationChannel channel) { lock (_channels) { _channels.RemoveAll(c => c.Id == channel.Id); _channels.Add(channel); } }
        public void DeleteNotificationChannel(string channelId) { lock (_channels) _channels.RemoveAll(c => c.Id == channelId); }
        public Android.Service.Notification.StatusBarNotification[] GetActiveNotifications() => Posted.Select(n => new Android.Service.Notification.StatusBarNotification(n)).ToArray();
        public void Notify(string tag, int id, Notification notification)
        {
            notification.Tag = tag; notification.Id = id;
            lock (_posted) { _posted.RemoveAll(n => n.Tag == tag && n.Id == id); _posted.Add(notification); }
        }
        public void Cancel(string tag, int id) { lock (_posted) _posted.RemoveAll(n => n.Tag == tag && n.Id == id); }
        public void Cancel(int id) => Cancel(null, id);
        public void CancelAll() { lock (_posted) _posted.Clear(); }
        /// <summary>A tap on a notification: it goes away (if auto-cancel) and its content intent is sent.</summary>
        public static void Tap(Notification notification)
        {
            if (notification.AutoCancel) Instance.Cancel(notification.Tag, notification.Id);
            notification.ContentIntent?.Send();
        }
    }

    [Flags] public enum PendingIntentFlags { OneShot = 1073741824, Mutable = 33554432, Immutable = 67108864, UpdateCurrent = 134217728 }
    public sealed class PendingIntent : Java.Lang.Object
    {
        Intent _intent;
        public IntentSender IntentSender { get; private init; } = new();
        internal static PendingIntent ForResult(Func<(Result, Intent)> answer) => new() { IntentSender = new IntentSender { Answer = answer } };
        /// <summary>
        /// Every call gives a new PendingIntent holding a copy of the intent, and context,
        /// requestCode and flags are ignored. On Android, equal requests share one PendingIntent,
        /// flags such as UpdateCurrent take effect, and an app targeting Android 12 or later must
        /// pass Mutable or Immutable.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new() { _intent = new Intent(intent) };
        /// <summary>
        /// OneShot is not enforced here, so Send can start the activity any number of times.
        /// </summary>
        public void Send() => Device.StartActivity(_intent, null);
    }
}
