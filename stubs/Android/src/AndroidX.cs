// Stand-in for AndroidX Activity/Lifecycle/Fragment/AppCompat/Core (Xamarin.AndroidX bindings): fragments get their lifecycle from their FragmentManager, dialogs are shown and pressed through the device.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Core.View;
using AndroidX.Lifecycle;
using LState = AndroidX.Lifecycle.Lifecycle.State;

namespace AndroidX.Lifecycle
{
    public interface ILifecycleOwner : IJavaObject { Lifecycle Lifecycle { get; } }
    public interface ILifecycleObserver : IJavaObject { }
    public interface ILifecycleEventObserver : ILifecycleObserver { void OnStateChanged(ILifecycleOwner source, Lifecycle.Event e); }

    public class Lifecycle : Java.Lang.Object
    {
        readonly List<ILifecycleObserver> _observers = new();
        readonly ILifecycleOwner _owner;
        readonly Func<State> _state;
        internal Lifecycle(ILifecycleOwner owner, Func<State> state) { _owner = owner; _state = state; }
        public State CurrentState => _state();
        /// <summary>The observer first hears the events that bring it up to the current state.</summary>
        public void AddObserver(ILifecycleObserver observer)
        {
            lock (_observers) _observers.Add(observer);
            if (observer is not ILifecycleEventObserver o) return;
            var now = CurrentState;
            if (now >= State.Created) o.OnStateChanged(_owner, Event.OnCreate);
            if (now >= State.Started) o.OnStateChanged(_owner, Event.OnStart);
            if (now >= State.Resumed) o.OnStateChanged(_owner, Event.OnResume);
        }
        public void RemoveObserver(ILifecycleObserver observer) { lock (_observers) _observers.Remove(observer); }
        internal void Clear() { lock (_observers) _observers.Clear(); }
        internal void Dispatch(Event e)
        {
            ILifecycleObserver[] all;
            lock (_observers) all = _observers.ToArray();
            foreach (var o in all.OfType<ILifecycleEventObserver>()) o.OnStateChanged(_owner, e);
        }
        public enum State { Destroyed, Initialized, Created, Started, Resumed }
        public enum Event { OnCreate, OnStart, OnResume, OnPause, OnStop, OnDestroy, OnAny }
    }

    /// <summary>The app process: created once, started/resumed while an activity is resumed.</summary>
    public sealed class ProcessLifecycleOwner : Java.Lang.Object, ILifecycleOwner
    {
        internal static readonly ProcessLifecycleOwner Instance = new();
        Lifecycle.State _state = Lifecycle.State.Created;
        ProcessLifecycleOwner() { Lifecycle = new Lifecycle(this, () => _state); }
        public static ILifecycleOwner Get() => Instance;
        public Lifecycle Lifecycle { get; }
        internal void Dispatch(Lifecycle.Event e)
        {
            _state = e switch { Lifecycle.Event.OnStart or Lifecycle.Event.OnPause => Lifecycle.State.Started, Lifecycle.Event.OnResume => Lifecycle.State.Resumed, _ => Lifecycle.State.Created };
            Lifecycle.Dispatch(e);
        }
        /// <summary>A new app process: created again, without observers.</summary>
        internal void Reset() { _state = Lifecycle.State.Created; Lifecycle.Clear(); }
    }
}

namespace AndroidX.Activity
{
    public class ComponentActivity : Android.App.Activity, ILifecycleOwner
    {
        readonly List<(IMenuProvider Provider, ILifecycleOwner Owner, LState State)> _menuProviders = new();
        public ComponentActivity()
        {
            Lifecycle = new Lifecycle.Lifecycle(this, () => State);
            OnBackPressedDispatcher = new OnBackPressedDispatcher(() => Finish());
        }
        public Lifecycle.Lifecycle Lifecycle { get; }
        public OnBackPressedDispatcher OnBackPressedDispatcher { get; }
        public override void OnBackPressed() => OnBackPressedDispatcher.OnBackPressed();

        public void AddMenuProvider(IMenuProvider provider) => AddMenuProvider(provider, null, LState.Initialized);
        public void AddMenuProvider(IMenuProvider provider, ILifecycleOwner owner, LState state)
        {
            _menuProviders.Add((provider, owner, state));
            if (OptionsMenu != null) InvalidateOptionsMenu();
        }
        public void RemoveMenuProvider(IMenuProvider provider) { _menuProviders.RemoveAll(p => p.Provider == provider); InvalidateOptionsMenu(); }
        IEnumerable<IMenuProvider> ActiveProviders => _menuProviders
            .Where(p => p.Owner == null || (p.Owner.Lifecycle.CurrentState >= p.State && p.Owner.Lifecycle.CurrentState != LState.Destroyed))
            .Select(p => p.Provider).ToList();
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            foreach (var p in ActiveProviders) p.OnCreateMenu(menu, MenuInflater);
            return base.OnCreateOptionsMenu(menu);
        }
        public override bool PerformOptionsItemSelected(int itemId)
        {
            if (base.PerformOptionsItemSelected(itemId)) return true;
            var item = OptionsMenu?.FindItem(itemId) ?? new Menu().Add(0, itemId, 0, null);
            return ActiveProviders.Any(p => p.OnMenuItemSelected(item));
        }
    }

    public class OnBackPressedDispatcher : Java.Lang.Object
    {
        readonly Action _fallback;
        readonly List<OnBackPressedCallback> _callbacks = new();
        public OnBackPressedDispatcher(Action fallback) { _fallback = fallback; }
        public void AddCallback(OnBackPressedCallback callback) => _callbacks.Add(callback);
        public void AddCallback(ILifecycleOwner owner, OnBackPressedCallback callback) => _callbacks.Add(callback);
        public bool HasEnabledCallbacks => _callbacks.Any(c => c.Enabled);
        public void OnBackPressed()
        {
            if (_callbacks.LastOrDefault(c => c.Enabled) is OnBackPressedCallback c) c.HandleOnBackPressed();
            else _fallback();
        }
    }
    public abstract class OnBackPressedCallback : Java.Lang.Object
    {
        protected OnBackPressedCallback(bool enabled) { Enabled = enabled; }
        public bool Enabled { get; set; }
        public abstract void HandleOnBackPressed();
    }
}

namespace AndroidX.Fragment.App
{
    public class FragmentActivity : AndroidX.Activity.ComponentActivity
    {
        public FragmentActivity() { SupportFragmentManager = new FragmentManager(this, null); }
        public FragmentManager SupportFragmentManager { get; }
        // Back pops the fragment back stack first.
        public override void OnBackPressed()
        {
            if (OnBackPressedDispatcher.HasEnabledCallbacks || !SupportFragmentManager.PopBackStackImmediate()) base.OnBackPressed();
        }
        public override void SetContentView(View view) { base.SetContentView(view); SupportFragmentManager.AttachInflated(view); }
        internal override void PerformCreate(Bundle state) { base.PerformCreate(state); SupportFragmentManager.Sync(); }
        internal override void PerformStart() { base.PerformStart(); SupportFragmentManager.Sync(); }
        internal override void PerformResume() { base.PerformResume(); SupportFragmentManager.Sync(); }
        internal override void PerformPause() { base.PerformPause(); SupportFragmentManager.Sync(); }
        internal override void PerformStop() { base.PerformStop(); SupportFragmentManager.Sync(); }
        internal override void PerformDestroy() { SupportFragmentManager.DestroyAll(); base.PerformDestroy(); }
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            foreach (var f in SupportFragmentManager.Fragments.Where(f => f.HasOptionsMenu && f.IsResumed)) f.OnCreateOptionsMenu(menu, MenuInflater);
            return base.OnCreateOptionsMenu(menu);
        }
        public override bool PerformOptionsItemSelected(int itemId)
        {
            var item = OptionsMenu?.FindItem(itemId) ?? new Menu().Add(0, itemId, 0, null);
            if (OnOptionsItemSelected(item)) return true;
            if (SupportFragmentManager.Fragments.Where(f => f.HasOptionsMenu && f.IsResumed).Any(f => f.OnOptionsItemSelected(item))) return true;
            return base.PerformOptionsItemSelected(itemId);
        }
    }

    /// <summary>What a &lt;fragment android:name="..."/&gt; layout element becomes; the host's FragmentManager adds that fragment into it.</summary>
    public class FragmentContainerView : FrameLayout
    {
        public FragmentContainerView(Context context) : base(context) { }
        public FragmentContainerView(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        internal string FragmentClass;
        internal bool Attached;
        // Like Android's fragment inflater factory: a <fragment> in a fragment's layout joins that fragment's child manager as it is inflated.
        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
            if (FragmentClass != null && !Attached && Fragment.Inflating is Fragment parent) parent.ChildFragmentManager.AttachInflated(this);
        }
    }

    public class FragmentFactory : Java.Lang.Object
    {
        public virtual Fragment Instantiate(Java.Lang.ClassLoader classLoader, string className) =>
            (Fragment)Activator.CreateInstance(Java.Lang.Class.ForName(className) ?? throw new Java.Lang.Exception("ClassNotFoundException: " + className));
    }

    /// <summary>Holds fragments and moves each to its host's state (attach, create, view, start, resume and back down).</summary>
    public class FragmentManager : Java.Lang.Object
    {
        internal readonly FragmentActivity Host;
        internal readonly Fragment ParentFragment;
        readonly List<Fragment> _added = new();
        readonly List<List<FragmentTransaction.Op>> _backStack = new();
        readonly List<FragmentTransaction> _pending = new();
        internal FragmentManager(FragmentActivity host, Fragment parent) { Host = host; ParentFragment = parent; }

        public FragmentFactory FragmentFactory { get; set; } = new();
        public IList<Fragment> Fragments => _added.ToList();
        public int BackStackEntryCount => _backStack.Count;
        public FragmentTransaction BeginTransaction() => new(this);
        public Fragment FindFragmentById(int id) => _added.LastOrDefault(f => f.Id == id);
        public Fragment FindFragmentByTag(string tag) => _added.LastOrDefault(f => f.Tag == tag);
        public void PopBackStack() => PopBackStackImmediate();
        public bool PopBackStackImmediate()
        {
            if (_backStack.Count == 0) return false;
            var ops = _backStack[^1];
            _backStack.RemoveAt(_backStack.Count - 1);
            foreach (var op in Enumerable.Reverse(ops))
            {
                if (op.Fragment != null && op.Kind != FragmentTransaction.OpKind.Remove) Remove(op.Fragment);
                foreach (var old in op.Removed) Add(old, old.Id, old.Tag);
            }
            Host?.InvalidateOptionsMenu();
            return true;
        }

        internal LState HostState => ParentFragment?.State ?? Host?.State ?? LState.Destroyed;
        internal ViewGroup FindContainer(int id) =>
            id == 0 ? null : (ParentFragment != null ? ParentFragment.View?.FindViewById(id) : Host?.FindViewById(id)) as ViewGroup;

        /// <summary>Runs a transaction; one whose container isn't in the views yet waits and runs on the next main-loop turn (e.g. a row just being added to its list), else at the next lifecycle move.</summary>
        internal void Execute(FragmentTransaction t, bool retry = true)
        {
            if (t.Ops.Any(o => o.ContainerId != 0 && FindContainer(o.ContainerId) == null))
            {
                _pending.Add(t);
                if (retry) Device.Post(() => { if (_pending.Remove(t)) Execute(t, false); });
                return;
            }
            foreach (var op in t.Ops)
            {
                switch (op.Kind)
                {
                    case FragmentTransaction.OpKind.Add: Add(op.Fragment, op.ContainerId, op.Tag); break;
                    case FragmentTransaction.OpKind.Remove: Remove(op.Fragment); op.Removed.Add(op.Fragment); break;
                    case FragmentTransaction.OpKind.Replace:
                        foreach (var old in _added.Where(f => f.Id == op.ContainerId && f != op.Fragment).ToList()) { Remove(old); op.Removed.Add(old); }
                        Add(op.Fragment, op.ContainerId, op.Tag);
                        break;
                }
            }
            if (t.AddToBackStackName != null) _backStack.Add(t.Ops);
            Host?.InvalidateOptionsMenu();
        }
        void Add(Fragment f, int containerId, string tag)
        {
            if (_added.Contains(f)) return;
            f.Id = containerId; f.Tag = tag ?? f.Tag; f.Manager = this; f.Removing = false; f.Reset();
            _added.Add(f);
            f.MoveTo(HostState);
        }
        void Remove(Fragment f)
        {
            if (!_added.Remove(f)) return;
            f.Removing = true;
            f.MoveTo(LState.Destroyed);
        }
        /// <summary>Adds the fragments named by &lt;fragment&gt; elements of a just-inflated view tree.</summary>
        internal void AttachInflated(View root)
        {
            foreach (var holder in Descendants(root).OfType<FragmentContainerView>().Where(h => h.FragmentClass != null && !h.Attached).ToList())
            {
                holder.Attached = true;
                var type = LayoutInflater.ResolveClass(holder.FragmentClass) ?? throw new Java.Lang.Exception("ClassNotFoundException: " + holder.FragmentClass);
                var fragment = (Fragment)Activator.CreateInstance(type);
                fragment.LayoutContainer = holder;
                Add(fragment, holder.Id, holder.Tag?.ToString());
            }
        }
        static IEnumerable<View> Descendants(View v) => v is ViewGroup g ? g.Children.SelectMany(Descendants).Prepend(v) : new[] { v };
        internal void Sync()
        {
            foreach (var t in _pending.ToList()) { _pending.Remove(t); Execute(t, false); }
            foreach (var f in _added.ToList()) f.MoveTo(HostState);
        }
        internal void DestroyAll() { foreach (var f in Enumerable.Reverse(_added.ToList())) f.MoveTo(LState.Destroyed); }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        internal enum OpKind { Add, Remove, Replace }
        internal sealed class Op { public OpKind Kind; public Fragment Fragment; public int ContainerId; public string Tag; public readonly List<Fragment> Removed = new(); }
        readonly FragmentManager _manager;
        internal readonly List<Op> Ops = new();
        internal string AddToBackStackName;
        internal FragmentTransaction(FragmentManager manager) { _manager = manager; }
        FragmentTransaction Do(OpKind kind, Fragment f, int id, string tag) { Ops.Add(new Op { Kind = kind, Fragment = f, ContainerId = id, Tag = tag }); return this; }
        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Do(OpKind.Add, fragment, containerViewId, null);
        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => Do(OpKind.Add, fragment, containerViewId, tag);
        public FragmentTransaction Add(Fragment fragment, string tag) => Do(OpKind.Add, fragment, 0, tag);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Do(OpKind.Replace, fragment, containerViewId, null);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) => Do(OpKind.Replace, fragment, containerViewId, tag);
        public FragmentTransaction Remove(Fragment fragment) => Do(OpKind.Remove, fragment, fragment.Id, fragment.Tag);
        public FragmentTransaction AddToBackStack(string name) { AddToBackStackName = name ?? ""; return this; }
        public FragmentTransaction SetReorderingAllowed(bool allowed) => this;
        public FragmentTransaction SetTransition(int transit) => this;
        public FragmentTransaction SetCustomAnimations(int enter, int exit) => this;
        // Transactions run at once (Android runs them on the next main-loop turn).
        public int Commit() { _manager.Execute(this); return 0; }
        public int CommitAllowingStateLoss() => Commit();
        public void CommitNow() => Commit();
        public void CommitNowAllowingStateLoss() => Commit();
    }

    public class Fragment : Java.Lang.Object, ILifecycleOwner
    {
        FragmentManager _child;
        internal FragmentManager Manager;
        internal bool Removing;
        internal ViewGroup LayoutContainer;
        /// <summary>The fragment whose OnCreateView runs on this thread.</summary>
        [ThreadStatic] internal static Fragment Inflating;
        public Fragment()
        {
            Lifecycle = new Lifecycle.Lifecycle(this, () => State);
            ViewLifecycleOwner = new ViewOwner(this);
        }
        protected Fragment(IntPtr handle, JniHandleOwnership transfer) : this() { }

        internal LState State { get; private set; } = LState.Initialized;
        public Lifecycle.Lifecycle Lifecycle { get; }
        public ILifecycleOwner ViewLifecycleOwner { get; }
        public Bundle Arguments { get; set; }
        public int Id { get; internal set; }
        public string Tag { get; internal set; }
        public View View { get; private set; }
        public bool HasOptionsMenu { get; set; }
        public FragmentActivity Activity => Manager?.Host;
        public Context Context => Activity;
        public Resources Resources => Activity?.Resources ?? Resources.System;
        public FragmentManager ParentFragmentManager => Manager;
        public FragmentManager FragmentManager => Manager;
        public FragmentManager ChildFragmentManager => _child ??= new FragmentManager(Activity, this);
        public Fragment ParentFragment => Manager?.ParentFragment;
        public bool IsAdded => Manager != null && !Removing && State != LState.Destroyed;
        public bool IsResumed => State == LState.Resumed;
        public bool IsRemoving => Removing;
        public bool IsVisible => IsAdded && View?.IsShown == true;
        public LayoutInflater LayoutInflater => Activity?.LayoutInflater;
        public FragmentActivity RequireActivity() => Activity ?? throw new Java.Lang.IllegalArgumentException($"Fragment {this} not attached to an activity.");
        public Context RequireContext() => RequireActivity();
        public void StartActivity(Intent intent) => RequireActivity().StartActivity(intent);
        public string GetString(int resId) => Resources.GetString(resId);

        public virtual void OnAttach(Context context) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnConfigurationChanged(Configuration newConfig) { }
        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        internal virtual View CreateView(LayoutInflater inflater, Bundle state)
        {
            var container = LayoutContainer ?? Manager.FindContainer(Id);
            var outer = Inflating;
            Inflating = this;
            View view;
            try { view = OnCreateView(inflater, container, state); }
            finally { Inflating = outer; }
            if (view != null && container != null && view.Parent == null) container.AddView(view);
            return view;
        }
        internal virtual void DestroyView()
        {
            if (View?.Parent is ViewGroup p) p.RemoveView(View);
        }
        internal virtual void Started() { }
        internal virtual void Stopped() { }

        /// <summary>Steps this fragment up or down to the target state, calling each callback on the way.</summary>
        internal void MoveTo(LState target)
        {
            if (Removing || Manager == null) target = LState.Destroyed;
            while (State != LState.Destroyed && State < target)
            {
                switch (State)
                {
                    case LState.Initialized:
                        OnAttach(Activity);
                        OnCreate(null);
                        View = CreateView(Activity.LayoutInflater, null);
                        if (View != null) { ChildFragmentManager.AttachInflated(View); OnViewCreated(View, null); }
                        OnActivityCreated(null);
                        State = LState.Created;
                        break;
                    case LState.Created: State = LState.Started; OnStart(); Started(); break;
                    case LState.Started: State = LState.Resumed; OnResume(); break;
                }
                _child?.Sync();
            }
            while (State > target)
            {
                switch (State)
                {
                    case LState.Resumed: State = LState.Started; _child?.Sync(); OnPause(); break;
                    case LState.Started: State = LState.Created; _child?.Sync(); OnSaveInstanceState(new Bundle()); OnStop(); Stopped(); break;
                    case LState.Created:
                        _child?.DestroyAll();
                        State = LState.Destroyed;
                        if (View != null) { OnDestroyView(); DestroyView(); View = null; }
                        OnDestroy();
                        OnDetach();
                        break;
                    default: State = LState.Destroyed; break;
                }
            }
        }
        internal void Reset() { if (State == LState.Destroyed) State = LState.Initialized; }

        sealed class ViewOwner : Java.Lang.Object, ILifecycleOwner
        {
            public ViewOwner(Fragment f) { Lifecycle = new Lifecycle.Lifecycle(this, () => f.View == null ? LState.Destroyed : f.State); }
            public Lifecycle.Lifecycle Lifecycle { get; }
        }
    }

    public enum DialogFragmentStyle { Normal = 0, NoTitle = 1, NoFrame = 2, NoInput = 3 }

    public class DialogFragment : Fragment, IDialogInterfaceOnCancelListener, IDialogInterfaceOnDismissListener
    {
        bool _dismissing;
        public DialogFragment() { }
        protected DialogFragment(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public Dialog Dialog { get; private set; }
        public bool Cancelable { get; set; } = true;
        public bool ShowsDialog { get; set; } = true;
        public int Theme { get; private set; }
        public void SetStyle(int style, int theme) => Theme = theme;
        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(RequireContext(), Theme);
        public virtual void SetupDialog(Dialog dialog, int style) { }
        public void Show(FragmentManager manager, string tag) => manager.BeginTransaction().Add(this, tag).Commit();
        public int Show(FragmentTransaction transaction, string tag) => transaction.Add(this, tag).Commit();
        public void Dismiss() => DismissInternal();
        public void DismissAllowingStateLoss() => DismissInternal();
        void DismissInternal()
        {
            if (_dismissing) return;
            _dismissing = true;
            Dialog?.Dismiss();
            if (IsAdded) Manager.BeginTransaction().Remove(this).Commit();
            _dismissing = false;
        }
        public virtual void OnCancel(IDialogInterface dialog) { }
        public virtual void OnDismiss(IDialogInterface dialog) { if (!_dismissing) DismissInternal(); }

        internal override View CreateView(LayoutInflater inflater, Bundle state)
        {
            if (!ShowsDialog) return base.CreateView(inflater, state);
            Dialog = OnCreateDialog(state);
            SetupDialog(Dialog, 0);
            Dialog.SetCancelable(Cancelable);
            Dialog.CancelListener = this;
            Dialog.DismissEvent += (s, e) => OnDismiss(Dialog);
            var view = OnCreateView(inflater, null, state);
            if (view != null) Dialog.SetContentView(view);
            return view;
        }
        internal override void Started() { Dialog?.SetCancelable(Cancelable); Dialog?.Show(); }
        internal override void DestroyView()
        {
            _dismissing = true;
            Dialog?.Dismiss();
            _dismissing = false;
            base.DestroyView();
        }
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
    {
        public AppCompatActivity() { }
        protected AppCompatActivity(IntPtr handle, JniHandleOwnership transfer) : this() { }
        public ActionBar SupportActionBar { get; private set; }
        public void SetSupportActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar)
        {
            SupportActionBar = toolbar == null ? null : new ActionBar(toolbar);
            _toolbar = toolbar;
        }
        AndroidX.AppCompat.Widget.Toolbar _toolbar;
        readonly List<View> _actionViews = new();
        internal override void ShowActionViews(Menu menu)
        {
            foreach (var v in _actionViews) _toolbar?.RemoveView(v);
            _actionViews.Clear();
            foreach (var v in menu.Items.Where(i => i.IsVisible && i.ActionView != null).Select(i => i.ActionView))
                if (_toolbar != null) { _toolbar.AddView(v); _actionViews.Add(v); }
        }
    }

    public class ActionBar : Java.Lang.Object
    {
        readonly AndroidX.AppCompat.Widget.Toolbar _toolbar;
        internal ActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar) { _toolbar = toolbar; }
        public string Title { get => _toolbar.Title; set => _toolbar.Title = value; }
        public bool DisplayHomeAsUpEnabled { get; private set; }
        public bool HomeButtonEnabled { get; private set; }
        public int HomeAsUpIndicator { get; private set; }
        public void SetTitle(string title) => Title = title;
        public void SetTitle(int resId) => Title = _toolbar.Resources.GetString(resId);
        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => DisplayHomeAsUpEnabled = showHomeAsUp;
        public void SetHomeButtonEnabled(bool enabled) => HomeButtonEnabled = enabled;
        public void SetHomeAsUpIndicator(int resId) => HomeAsUpIndicator = resId;
        public void SetHomeAsUpIndicator(Drawable indicator) { }
        public void Show() => _toolbar.Visibility = ViewStates.Visible;
        public void Hide() => _toolbar.Visibility = ViewStates.Gone;
    }

    public static class AppCompatDelegate
    {
        public const int ModeNightFollowSystem = -1, ModeNightNo = 1, ModeNightYes = 2;
        static int _mode = ModeNightFollowSystem;
        public static int DefaultNightMode
        {
            get => _mode;
            set
            {
                _mode = value;
                Resources.System.Configuration.UiMode = value == ModeNightYes ? UiMode.NightYes : UiMode.NightNo;
            }
        }
    }

    public class AppCompatDialog : Dialog
    {
        public AppCompatDialog(Context context, int theme) : base(context, theme) { }
    }

    /// <summary>A dialog with title, message, items and up to three buttons that a test or the device can press.</summary>
    public class AlertDialog : AppCompatDialog
    {
        public const int ButtonPositive = -1, ButtonNegative = -2, ButtonNeutral = -3;
        internal AlertDialog(Context context, int theme) : base(context, theme) { }
        public string Title { get; internal set; }
        public string Message { get; internal set; }
        public IReadOnlyList<string> Items { get; internal set; } = Array.Empty<string>();
        public int CheckedItem { get; internal set; } = -1;
        internal readonly Dictionary<int, (string Text, EventHandler<DialogClickEventArgs> Handler)> Buttons = new();
        internal EventHandler<DialogClickEventArgs> ItemHandler;
        public string GetButtonText(int which) => Buttons.TryGetValue(which, out var b) ? b.Text : null;
        /// <summary>A tap on a button (ButtonPositive/Negative/Neutral): runs its handler and closes the dialog.</summary>
        public void PressButton(int which)
        {
            if (!Buttons.TryGetValue(which, out var b)) throw new InvalidOperationException("The dialog has no such button.");
            b.Handler?.Invoke(this, new DialogClickEventArgs(which));
            Dismiss();
        }
        /// <summary>A tap on a list item.</summary>
        public void ClickItem(int index)
        {
            CheckedItem = index;
            ItemHandler?.Invoke(this, new DialogClickEventArgs(index));
            if (!Buttons.ContainsKey(ButtonPositive)) Dismiss();
        }
        public override string ToString() => $"{Title}: {Message}";

        public class Builder : Java.Lang.Object
        {
            readonly AlertDialog _d;
            public Builder(Context context) : this(context, 0) { }
            public Builder(Context context, int themeResId) { _d = new AlertDialog(context, themeResId); }
            public Builder SetTitle(string title) { _d.Title = title; return this; }
            public Builder SetTitle(int titleId) => SetTitle(_d.Context.GetString(titleId));
            public Builder SetMessage(string message) { _d.Message = message; return this; }
            public Builder SetCancelable(bool cancelable) { _d.SetCancelable(cancelable); return this; }
            public Builder SetView(View view) { if (view != null) _d.SetContentView(view); return this; }
            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) { _d.Items = items; _d.ItemHandler = handler; return this; }
            public Builder SetSingleChoiceItems(string[] items, int checkedItem, EventHandler<DialogClickEventArgs> handler) { SetItems(items, handler); _d.CheckedItem = checkedItem; return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { _d.Buttons[ButtonPositive] = (text, handler); return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { _d.Buttons[ButtonNegative] = (text, handler); return this; }
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { _d.Buttons[ButtonNeutral] = (text, handler); return this; }
            public Builder SetOnCancelListener(IDialogInterfaceOnCancelListener listener) { _d.CancelListener = listener; return this; }
            public AlertDialog Create() => _d;
            public AlertDialog Show() { _d.Show(); return _d; }
        }
    }
}

namespace AndroidX.Core.App
{
    public static class ActivityCompat
    {
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode) => activity.RequestPermissions(permissions, requestCode);
    }

    public static class NotificationCompat
    {
        public const int PriorityDefault = 0, PriorityHigh = 1;
        public class Builder : Java.Lang.Object
        {
            readonly Notification _n = new();
            public Builder(Context context, string channelId) { _n.ChannelId = channelId; }
            public Builder SetContentTitle(string title) { _n.Title = title; return this; }
            public Builder SetContentText(string text) { _n.Text = text; return this; }
            public Builder SetAutoCancel(bool autoCancel) { _n.AutoCancel = autoCancel; return this; }
            public Builder SetSilent(bool silent) => this;
            public Builder SetSound(Android.Net.Uri sound) => this;
            public Builder SetPriority(int priority) => this;
            public Builder SetContentIntent(PendingIntent intent) { _n.ContentIntent = intent; return this; }
            public Builder SetSmallIcon(int icon) { _n.SmallIcon = icon; return this; }
            public Builder SetColor(int color) => this;
            public Notification Build() => _n;
        }
    }

    public sealed class NotificationManagerCompat : Java.Lang.Object
    {
        public static NotificationManagerCompat From(Context context) => new();
        public void Notify(string tag, int id, Notification notification) => NotificationManager.Instance.Notify(tag, id, notification);
        public void Notify(int id, Notification notification) => Notify(null, id, notification);
    }
}

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        public static int GetColor(Context context, int id) => (context?.Resources ?? global::Android.Content.Res.Resources.System).GetColor(id, null).ToArgb();
        public static ColorStateList GetColorStateList(Context context, int id) => ColorStateList.ValueOf((context?.Resources ?? global::Android.Content.Res.Resources.System).GetColor(id, null));
        public static Drawable GetDrawable(Context context, int id) => Drawable.FromResource(context, id);
        public static Android.Content.PM.Permission CheckSelfPermission(Context context, string permission) =>
            Device.IsGranted(permission) ? Android.Content.PM.Permission.Granted : Android.Content.PM.Permission.Denied;
        public static Java.Util.Concurrent.IExecutor GetMainExecutor(Context context) => new MainExecutor();
        sealed class MainExecutor : Java.Lang.Object, Java.Util.Concurrent.IExecutor
        {
            public void Execute(Java.Lang.IRunnable command) => Device.Post(command.Run);
        }
    }

    public static class FileProvider
    {
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) => Android.Net.Uri.Parse($"content://{authority}/{Uri.EscapeDataString(file.AbsolutePath)}");
    }
}

namespace AndroidX.Core.Content.PM
{
    public static class PackageInfoCompat
    {
        public static long GetLongVersionCode(Android.Content.PM.PackageInfo info) => info.LongVersionCode;
    }
}

namespace AndroidX.Core.Content.Resources
{
    public static class ResourcesCompat
    {
        public static int GetColor(Android.Content.Res.Resources res, int id, Android.Content.Res.Resources.Theme theme) => res.GetColor(id, theme).ToArgb();
    }
}

namespace AndroidX.Core.Graphics
{
    public enum BlendModeCompat { SrcAtop, SrcIn, Multiply }
    public static class BlendModeColorFilterCompat
    {
        public static ColorFilter CreateBlendModeColorFilterCompat(int color, BlendModeCompat mode) => new(color);
    }
    public static class ColorUtils
    {
        public static double CalculateLuminance(int color)
        {
            var c = new Color(color);
            static double L(int v) { var s = v / 255.0; return s <= 0.03928 ? s / 12.92 : Math.Pow((s + 0.055) / 1.055, 2.4); }
            return 0.2126 * L(c.R) + 0.7152 * L(c.G) + 0.0722 * L(c.B);
        }
    }
}

namespace AndroidX.Core.SplashScreen
{
    public sealed class SplashScreen : Java.Lang.Object
    {
        public static SplashScreen InstallSplashScreen(Android.App.Activity activity) => new();
    }
}

namespace AndroidX.Core.Text
{
    public static class HtmlCompat
    {
        public const int FromHtmlModeLegacy = 0;
        /// <summary>The text of the HTML without its tags (br and p become line breaks).</summary>
        public static Android.Text.ISpanned FromHtml(string source, int flags)
        {
            var s = System.Text.RegularExpressions.Regex.Replace(source ?? "", @"<\s*(br|/p)\s*/?>", "\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            s = System.Text.RegularExpressions.Regex.Replace(s, "<[^>]+>", "");
            return new Android.Text.SpannableString(System.Net.WebUtility.HtmlDecode(s));
        }
    }
}

namespace AndroidX.Core.View
{
    public interface IMenuProvider : IJavaObject
    {
        void OnCreateMenu(IMenu menu, MenuInflater menuInflater);
        bool OnMenuItemSelected(IMenuItem menuItem);
    }
    public static class ViewCompat
    {
        public static void SetZ(Android.Views.View view, float z) => view.Elevation = z;
    }
    public static class WindowCompat
    {
        public static void SetDecorFitsSystemWindows(Window window, bool decorFitsSystemWindows) { }
    }
    public sealed class WindowInsetsControllerCompat : Java.Lang.Object
    {
        public WindowInsetsControllerCompat(Window window, Android.Views.View view) { }
        public bool AppearanceLightStatusBars { get; set; }
        public bool AppearanceLightNavigationBars { get; set; }
    }
    public sealed class GestureDetectorCompat : Java.Lang.Object
    {
        readonly GestureDetector _detector;
        public GestureDetectorCompat(Context context, GestureDetector.IOnGestureListener listener) { _detector = new GestureDetector(context, listener); }
        public bool OnTouchEvent(MotionEvent e) => _detector.OnTouchEvent(e);
    }
}

namespace AndroidX.Core.Widget
{
    public static class TextViewCompat
    {
        public static void SetTextAppearance(TextView textView, int resId) => textView.TextAppearance = resId;
    }
    public class NestedScrollView : ScrollView
    {
        public NestedScrollView(Context context) : base(context) { }
        public NestedScrollView(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
    }
}
