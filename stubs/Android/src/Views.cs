// Stand-in for Android.Views / Android.Animation (Mono.Android): views keep their state in managed fields and raise their events; no rendering.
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
using Android.Util;

namespace Android.Views
{
    /// <summary>
    /// Views, menus and animators run entirely in memory. PerformClick, touch dispatch and focus
    /// changes raise their events at once on the calling thread. Focus is kept in the single
    /// Device.Focused slot. Work that Android does later, such as global layout callbacks, property
    /// animator starts, animation ends and restarts from end handlers, is queued through
    /// Device.Post or Device.PostDelayed. Animators and ViewPropertyAnimator set the final values
    /// in one step rather than frame by frame.
    /// </summary>
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
    [Flags] public enum GravityFlags { NoGravity = 0, Top = 48, Bottom = 80, Left = 3, Right = 5, Start = 8388611, End = 8388613, CenterVertical = 16, CenterHorizontal = 1, Center = 17, FillHorizontal = 7 }
    [Flags] public enum SoftInput { StateUnspecified = 0, StateAlwaysHidden = 3, AdjustResize = 16, AdjustPan = 32 }
    [Flags] public enum WindowManagerFlags { TranslucentStatus = 67108864, DrawsSystemBarBackgrounds = -2147483648, LayoutNoLimits = 512, KeepScreenOn = 128 }
    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }
    public interface IViewParent { }

    public class MotionEvent : Java.Lang.Object
    {
        public MotionEvent(MotionEventActions action, float x, float y) { Action = action; X = x; Y = y; }
        public MotionEventActions Action { get; }
        public float X { get; }
        public float Y { get; }
        public float GetX() => X;
        public float GetY() => Y;
    }
    public class KeyEvent : Java.Lang.Object { }

    public class View : Java.Lang.Object, Drawable.ICallback
    {
        readonly List<Action> _onLayout = new();
        ViewStates _visibility;
        bool _focused;

        public View(Context context) { Context = context ?? Device.CurrentContext; }
        public View(Context context, IAttributeSet attrs) : this(context) { Attributes = attrs; }
        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Context = Device.CurrentContext; }

        public Context Context { get; internal set; }
        /// <summary>Every attribute of the layout element this view was inflated from (null for views made in code).</summary>
        public IAttributeSet Attributes { get; internal set; }
        public virtual int Id { get; set; } = -1;
        public Java.Lang.Object Tag { get; set; }
        public IViewParent Parent { get; internal set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Clickable { get; set; }
        public bool Focusable { get; set; } = true;
        public bool Selected { get; set; }
        public float Alpha { get; set; } = 1;
        public float TranslationX { get; set; }
        public float TranslationY { get; set; }
        public float Elevation { get; set; }
        public bool ClipToOutline { get; set; }
        public Drawable Background { get; set; }
        public Animations.Animation Animation { get; private set; }
        public ViewTreeObserver ViewTreeObserver { get; } = new();
        /// <summary>
        /// Each read returns a new Binder in this stub. Android returns the window's one token
        /// while the view is attached, and null when it is not.
        /// </summary>
        public IBinder WindowToken => new Binder();
        public bool IsInEditMode => false;
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public int ScrollX { get; protected set; }
        public int ScrollY { get; protected set; }
        public int MeasuredWidth { get; private set; }
        public int MeasuredHeight { get; private set; }
        /// <summary>
        /// Android takes Width from the layout bounds, right minus left. This stub takes the larger
        /// of the measured size and the LayoutParams size. MatchParent (-1) and WrapContent (-2)
        /// lose to any measured size of 0 or more, so for WrapContent with a measured width of 120,
        /// Width is 120.
        /// </summary>
        public int Width => Math.Max(MeasuredWidth, LayoutParameters?.Width ?? 0);
        public int Height => Math.Max(MeasuredHeight, LayoutParameters?.Height ?? 0);
        public Resources Resources => Context?.Resources ?? Resources.System;
        public Drawable HorizontalScrollbarTrackDrawable { get; set; }

        public ViewStates Visibility
        {
            get => _visibility;
            // Only this view's OnVisibilityChanged runs here. Android also dispatches the change
            // down to every descendant.
            set { if (_visibility == value) return; _visibility = value; OnVisibilityChanged(this, value); }
        }
        /// <summary>Visible itself and in all its parents.</summary>
        public bool IsShown => Visibility == ViewStates.Visible && (Parent is not View p || p.IsShown);
        public bool HasFocus => _focused;
        public bool IsFocused => _focused;

        EventHandler _click;
        /// <summary>As on Android, listening for clicks makes the view clickable.</summary>
        public event EventHandler Click { add { _click += value; Clickable = true; } remove => _click -= value; }
        public event EventHandler<LongClickEventArgs> LongClick;
        public event EventHandler<TouchEventArgs> Touch;
        public event EventHandler<FocusChangeEventArgs> FocusChange;
        public event EventHandler<ScrollChangeEventArgs> ScrollChange;

        IOnClickListener _clickListener;
        IOnTouchListener _touchListener;
        public void SetOnClickListener(IOnClickListener l) { _clickListener = l; Clickable = true; }
        public void SetOnTouchListener(IOnTouchListener l) => _touchListener = l;

        public virtual bool PerformClick()
        {
            // A disabled view ignores PerformClick here. Android's performClick does not check the
            // enabled flag and still calls the click listener.
            if (!Enabled) return false;
            // Handled is decided before the handlers run: a click that closes the screen unbinds them.
            var handled = _click != null || _clickListener != null;
            _click?.Invoke(this, EventArgs.Empty);
            _clickListener?.OnClick(this);
            return handled;
        }
        public bool PerformLongClick()
        {
            if (!Enabled || LongClick == null) return false;
            var e = new LongClickEventArgs(true);
            LongClick(this, e);
            return e.Handled;
        }
        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            if (_touchListener != null && _touchListener.OnTouch(this, e)) return true;
            if (Touch != null) { var args = new TouchEventArgs(true, e); Touch(this, args); if (args.Handled) return true; }
            return OnTouchEvent(e);
        }
        public virtual bool OnTouchEvent(MotionEvent e)
        {
            // Any Up on a clickable view clicks here, even without a Down on that view, and a Down
            // returns false. Android clicks only for a press that began on the view, and it
            // consumes Down on clickable views.
            if (e.Action == MotionEventActions.Up && (Clickable || _click != null)) return PerformClick();
            return false;
        }

        public bool RequestFocus()
        {
            if (!Focusable || Visibility != ViewStates.Visible) return false;
            if (Device.Focused is View old && old != this) old.SetFocus(false);
            SetFocus(true);
            return true;
        }
        public void ClearFocus() => SetFocus(false);
        void SetFocus(bool focused)
        {
            if (_focused == focused) return;
            _focused = focused;
            if (focused) Device.Focused = this; else if (Device.Focused == this) Device.Focused = null;
            FocusChange?.Invoke(this, new FocusChangeEventArgs(true, focused));
        }
        protected void RaiseScrollChange(int x, int y, int oldX, int oldY)
        {
            ScrollX = x; ScrollY = y;
            ScrollChange?.Invoke(this, new ScrollChangeEventArgs(x, y, oldX, oldY));
        }

        public View FindViewById(int id) => FindViewTraversal(v => v.Id == id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
        public View FindViewWithTag(Java.Lang.Object tag) => FindViewTraversal(v => Equals(v.Tag, tag));
        internal virtual View FindViewTraversal(Func<View, bool> match) => match(this) ? this : null;
        public View RootView => Parent is View p ? p.RootView : this;

        public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);
        public void SetBackgroundResource(int resId) => Background = resId == 0 ? null : Drawable.FromResource(Context, resId);
        public void SetPadding(int left, int top, int right, int bottom) { PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom; }
        /// <summary>
        /// Only this view's translation is used, cut to int, and Left, Top and the ancestors are
        /// ignored. Android adds up the positions of the whole parent chain.
        /// </summary>
        public void GetLocationInWindow(int[] location) { location[0] = (int)TranslationX; location[1] = (int)TranslationY; }
        /// <summary>
        /// The screen location equals the window location here. Android adds the window's offset on
        /// screen.
        /// </summary>
        public void GetLocationOnScreen(int[] location) => GetLocationInWindow(location);
        public virtual bool CanScrollVertically(int direction) => false;
        public virtual bool CanScrollHorizontally(int direction) => false;
        public static View Inflate(Context context, int resource, ViewGroup root) => LayoutInflater.From(context).Inflate(resource, root);
        public int Left { get; private set; }
        public int Top { get; private set; }
        public void Layout(int l, int t, int r, int b)
        {
            bool changed = l != Left || t != Top || r - l != MeasuredWidth || b - t != MeasuredHeight;
            (Left, Top) = (l, t);
            SetMeasuredDimension(r - l, b - t);
            OnLayout(changed, l, t, r, b);
        }
        public void Invalidate() { }
        public void RequestLayout() { }
        /// <summary>
        /// Does nothing here. Android moves the view to the end of its parent's child order.
        /// </summary>
        public void BringToFront() { }
        public void StartAnimation(Animations.Animation animation) { Animation = animation; animation.Run(); }
        public void ClearAnimation() => Animation = null;
        /// <summary>
        /// Each call gives a new animator that posts its own Start. Android returns the same
        /// ViewPropertyAnimator for a given view every time.
        /// </summary>
        public ViewPropertyAnimator Animate() => new(this);

        public bool Post(Action action) { Device.Post(action); return true; }
        public bool Post(Java.Lang.IRunnable action) => Post(action.Run);
        public bool PostDelayed(Action action, long delayMillis) { Device.PostDelayed(action, delayMillis); return true; }
        public bool PostDelayed(Java.Lang.IRunnable action, long delayMillis) => PostDelayed(action.Run, delayMillis);

        public void Measure(int widthMeasureSpec, int heightMeasureSpec) => OnMeasure(widthMeasureSpec, heightMeasureSpec);
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) =>
            SetMeasuredDimension(MeasureSpec.GetSize(widthMeasureSpec), MeasureSpec.GetSize(heightMeasureSpec));
        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight) { MeasuredWidth = measuredWidth; MeasuredHeight = measuredHeight; }
        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom) { }
        protected virtual void OnDraw(Canvas canvas) { }
        public void Draw(Canvas canvas) => OnDraw(canvas);
        protected virtual void OnVisibilityChanged(View changedView, ViewStates visibility) { }
        protected virtual void OnFinishInflate() { }
        internal void FinishInflate() => OnFinishInflate();
        void Drawable.ICallback.InvalidateDrawable(Drawable who) { }

        public override string ToString() => $"{GetType().Name}#{(Id > 0 ? ResourceIdManager.NameOf(Id) : Id.ToString())}";

        public interface IOnClickListener : IJavaObject { void OnClick(View v); }
        public interface IOnTouchListener : IJavaObject { bool OnTouch(View v, MotionEvent e); }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) { Handled = handled; }
            public bool Handled { get; set; }
        }
        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }
        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool handled, bool hasFocus) { Handled = handled; HasFocus = hasFocus; }
            public bool Handled { get; set; }
            public bool HasFocus { get; }
        }
        public class ScrollChangeEventArgs : EventArgs
        {
            public ScrollChangeEventArgs(int x, int y, int oldX, int oldY) { ScrollX = x; ScrollY = y; OldScrollX = oldX; OldScrollY = oldY; }
            public int ScrollX { get; }
            public int ScrollY { get; }
            public int OldScrollX { get; }
            public int OldScrollY { get; }
        }
        public static class MeasureSpec
        {
            public const int Exactly = 1 << 30;
            public static int GetSize(int measureSpec) => measureSpec & 0x3FFFFFFF;
            public static int MakeMeasureSpec(int size, int mode) => (size & 0x3FFFFFFF) | mode;
        }
    }

    public class ViewGroup : View, IViewParent
    {
        readonly List<View> _children = new();
        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int ChildCount => _children.Count;
        public IReadOnlyList<View> Children => _children;
        public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;
        public int IndexOfChild(View child) => _children.IndexOf(child);
        public virtual void AddView(View child) => AddView(child, -1, child.LayoutParameters);
        public void AddView(View child, int index) => AddView(child, index, child.LayoutParameters);
        public void AddView(View child, LayoutParams @params) => AddView(child, -1, @params);
        public void AddView(View child, int width, int height) => AddView(child, -1, new LayoutParams(width, height));
        public virtual void AddView(View child, int index, LayoutParams @params)
        {
            // A child that already has a parent is moved silently here. Android throws
            // IllegalStateException instead, and the caller must remove the child first.
            if (child.Parent is ViewGroup old) old.RemoveView(child);
            child.LayoutParameters = @params ?? child.LayoutParameters ?? new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
            // An index above ChildCount appends here. Android throws IndexOutOfBoundsException.
            if (index < 0 || index > _children.Count) _children.Add(child); else _children.Insert(index, child);
            child.Parent = this;
        }
        public virtual void RemoveView(View view)
        {
            if (_children.Remove(view)) view.Parent = null;
        }
        public void RemoveViewAt(int index) => RemoveView(GetChildAt(index));
        public virtual void RemoveAllViews()
        {
            foreach (var c in _children) c.Parent = null;
            _children.Clear();
        }
        public void SetClipChildren(bool clipChildren) { }
        public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;
        /// <summary>
        /// Touches never reach the children here. After the intercept check, the event goes to this
        /// group's own listener and OnTouchEvent. Android hit-tests the children and dispatches to
        /// them first.
        /// </summary>
        public override bool DispatchTouchEvent(MotionEvent e) => OnInterceptTouchEvent(e) ? OnTouchEvent(e) : base.DispatchTouchEvent(e);
        internal override View FindViewTraversal(Func<View, bool> match)
        {
            if (match(this)) return this;
            foreach (var c in _children.ToList())
                if (c.FindViewTraversal(match) is View v) return v;
            return null;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1, WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public LayoutParams(LayoutParams source) : this(source.Width, source.Height) { }
            public int Width { get; set; }
            public int Height { get; set; }
        }
        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public MarginLayoutParams(LayoutParams source) : base(source)
            {
                if (source is MarginLayoutParams m) SetMargins(m.LeftMargin, m.TopMargin, m.RightMargin, m.BottomMargin);
            }
            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
            public void SetMargins(int left, int top, int right, int bottom) { LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom; }
        }
    }

    public sealed class Binder : Java.Lang.Object, IBinder { }

    public sealed class ViewTreeObserver : Java.Lang.Object
    {
        readonly List<IOnGlobalLayoutListener> _listeners = new();
        public event EventHandler GlobalLayout;
        // There is no layout pass: listeners hear one "layout done" on the main queue.
        public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener listener)
        {
            _listeners.Add(listener);
            Device.Post(() => { if (_listeners.Contains(listener)) listener.OnGlobalLayout(); });
        }
        public void RemoveOnGlobalLayoutListener(IOnGlobalLayoutListener listener) => _listeners.Remove(listener);
        public void DispatchOnGlobalLayout()
        {
            GlobalLayout?.Invoke(this, EventArgs.Empty);
            foreach (var l in _listeners.ToList()) l.OnGlobalLayout();
        }
        public interface IOnGlobalLayoutListener : IJavaObject { void OnGlobalLayout(); }
    }

    /// <summary>Applies the target values at once and runs the start/end actions in order.</summary>
    public sealed class ViewPropertyAnimator : Java.Lang.Object
    {
        readonly View _view;
        readonly List<Action<View>> _set = new();
        Java.Lang.IRunnable _start, _end;
        internal ViewPropertyAnimator(View view) { _view = view; Device.Post(Start); }
        public ViewPropertyAnimator TranslationY(float value) { _set.Add(v => v.TranslationY = value); return this; }
        public ViewPropertyAnimator TranslationX(float value) { _set.Add(v => v.TranslationX = value); return this; }
        public ViewPropertyAnimator Alpha(float value) { _set.Add(v => v.Alpha = value); return this; }
        public ViewPropertyAnimator SetDuration(long duration) => this;
        public ViewPropertyAnimator SetStartDelay(long delay) => this;
        public ViewPropertyAnimator WithStartAction(Java.Lang.IRunnable runnable) { _start = runnable; return this; }
        public ViewPropertyAnimator WithEndAction(Java.Lang.IRunnable runnable) { _end = runnable; return this; }
        public void Start()
        {
            if (_set.Count == 0 && _start == null && _end == null) return;
            _start?.Run();
            foreach (var s in _set) s(_view);
            _set.Clear();
            var end = _end; _start = _end = null;
            end?.Run();
        }
    }

    public class GestureDetector : Java.Lang.Object
    {
        readonly IOnGestureListener _listener;
        MotionEvent _down;
        public GestureDetector(Context context, IOnGestureListener listener) { _listener = listener; }
        public GestureDetector(IOnGestureListener listener) { _listener = listener; }
        public bool OnTouchEvent(MotionEvent e)
        {
            switch (e.Action)
            {
                case MotionEventActions.Down: _down = e; return _listener.OnDown(e);
                case MotionEventActions.Up when _down != null:
                    var down = _down; _down = null;
                    // Android uses the touch slop from ViewConfiguration, tracks velocity over
                    // Move events and needs a minimum fling speed. This stub counts under 10 px
                    // each way as a tap and calls any other Up a fling, with velocity equal to the
                    // distance times 10. For example, Down at (0,0) and Up at (30,4) gives OnFling
                    // with velocities 300 and 40.
                    if (Math.Abs(e.X - down.X) < 10 && Math.Abs(e.Y - down.Y) < 10)
                        return _listener.OnSingleTapUp(e) | ((_listener as IOnDoubleTapListener)?.OnSingleTapConfirmed(e) ?? false);
                    return _listener.OnFling(down, e, (e.X - down.X) * 10, (e.Y - down.Y) * 10);
            }
            return false;
        }
        public interface IOnGestureListener : IJavaObject
        {
            bool OnDown(MotionEvent e);
            bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
            bool OnSingleTapUp(MotionEvent e);
        }
        public interface IOnDoubleTapListener : IJavaObject { bool OnSingleTapConfirmed(MotionEvent e); }
        public class SimpleOnGestureListener : Java.Lang.Object, IOnGestureListener, IOnDoubleTapListener
        {
            public virtual bool OnDown(MotionEvent e) => false;
            public virtual bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY) => false;
            public virtual bool OnSingleTapUp(MotionEvent e) => false;
            public virtual bool OnSingleTapConfirmed(MotionEvent e) => false;
        }
    }

    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }
        int Order { get; }
        string TitleFormatted { get; }
        bool IsVisible { get; }
        bool IsEnabled { get; }
        int IconResourceId { get; }
        View ActionView { get; }
        IMenuItem SetTitle(string title);
        IMenuItem SetTitle(Java.Lang.ICharSequence title);
        IMenuItem SetEnabled(bool enabled);
        IMenuItem SetVisible(bool visible);
        IMenuItem SetIcon(int iconRes);
        IMenuItem SetIcon(Drawable icon);
        IMenuItem SetChecked(bool isChecked);
    }
    public interface IMenu : IJavaObject
    {
        int Size();
        IMenuItem GetItem(int index);
        IMenuItem FindItem(int id);
        IMenuItem Add(int groupId, int itemId, int order, string title);
        void Clear();
    }

    /// <summary>A menu held in memory, filled from menu XML by MenuInflater.</summary>
    public class Menu : Java.Lang.Object, IMenu
    {
        readonly List<Item> _items = new();
        public IReadOnlyList<IMenuItem> Items => _items;
        public event EventHandler Changed;
        public int Size() => _items.Count;
        public IMenuItem GetItem(int index) => _items[index];
        public IMenuItem FindItem(int id) => _items.FirstOrDefault(i => i.ItemId == id);
        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            // Items keep the order they were added in here, and Order is only stored. Android's
            // menu places each item by its order value.
            var item = new Item(this) { ItemId = itemId, Order = order, TitleFormatted = title };
            _items.Add(item);
            Changed?.Invoke(this, EventArgs.Empty);
            return item;
        }
        public void Clear() { _items.Clear(); Changed?.Invoke(this, EventArgs.Empty); }

        public sealed class Item : Java.Lang.Object, IMenuItem
        {
            readonly Menu _menu;
            internal Item(Menu menu) { _menu = menu; }
            public int ItemId { get; internal set; }
            public int Order { get; internal set; }
            public string TitleFormatted { get; internal set; }
            public bool IsVisible { get; private set; } = true;
            public bool IsEnabled { get; private set; } = true;
            public bool IsChecked { get; private set; }
            public int IconResourceId { get; private set; }
            public Drawable Icon { get; private set; }
            public View ActionView { get; internal set; }
            IMenuItem Set(Action a) { a(); _menu.Changed?.Invoke(_menu, EventArgs.Empty); return this; }
            public IMenuItem SetTitle(string title) => Set(() => TitleFormatted = title);
            public IMenuItem SetTitle(Java.Lang.ICharSequence title) => SetTitle(title?.ToString());
            public IMenuItem SetEnabled(bool enabled) => Set(() => IsEnabled = enabled);
            public IMenuItem SetVisible(bool visible) => Set(() => IsVisible = visible);
            public IMenuItem SetIcon(int iconRes) => Set(() => IconResourceId = iconRes);
            public IMenuItem SetIcon(Drawable icon) => Set(() => Icon = icon);
            public IMenuItem SetChecked(bool isChecked) => Set(() => IsChecked = isChecked);
            public override string ToString() => TitleFormatted;
        }
    }

    public class MenuInflater : Java.Lang.Object
    {
        readonly Context _context;
        public MenuInflater(Context context) { _context = context; }
        /// <summary>Adds the items of res/menu/&lt;name&gt;.xml (ids, titles, icons, visibility, enabled, order, actionViewClass).</summary>
        public void Inflate(int menuRes, IMenu menu)
        {
            var xml = ResourceIdManager.LoadXml(menuRes) ?? throw new Resources.NotFoundException("menu " + menuRes);
            int n = 0;
            foreach (var e in xml.Descendants().Where(e => e.Name.LocalName == "item"))
            {
                string A(string name) => e.Attributes().FirstOrDefault(a => a.Name.LocalName == name)?.Value;
                var item = menu.Add(0, ResourceIdManager.ResolveReference(A("id")), int.TryParse(A("orderInCategory"), out var o) ? o : n++,
                    ResourceIdManager.ResolveText(A("title")));
                if (A("icon") is string icon) item.SetIcon(ResourceIdManager.ResolveReference(icon));
                if (A("visible") == "false") item.SetVisible(false);
                if (A("enabled") == "false") item.SetEnabled(false);
                if (A("actionViewClass") is string cls && item is Menu.Item mi)
                    mi.ActionView = LayoutInflater.Instantiate(cls, _context, new XmlAttributeSet(new Dictionary<string, string>()));
            }
        }
    }

    public interface IWindowManager : IJavaObject
    {
        Display DefaultDisplay { get; }
        WindowMetrics CurrentWindowMetrics { get; }
    }
    public sealed class WindowManager : Java.Lang.Object, IWindowManager
    {
        public Display DefaultDisplay { get; } = new();
        public WindowMetrics CurrentWindowMetrics { get; } = new();
    }
    public sealed class Display : Java.Lang.Object
    {
        public void GetSize(Point outSize) { var m = Resources.System.DisplayMetrics; outSize.X = m.WidthPixels; outSize.Y = m.HeightPixels; }
    }
    public sealed class WindowMetrics : Java.Lang.Object
    {
        public Rect Bounds => new(0, 0, Resources.System.DisplayMetrics.WidthPixels, Resources.System.DisplayMetrics.HeightPixels);
        public WindowInsets WindowInsets { get; } = new();
    }
    public sealed class WindowInsets : Java.Lang.Object
    {
        /// <summary>
        /// Returns insets of zero whatever the mask. Android reports the real bar and cutout sizes.
        /// </summary>
        public Insets GetInsetsIgnoringVisibility(int typeMask) => new();
        public static class Type
        {
            public static int NavigationBars() => 2;
            public static int DisplayCutout() => 128;
            public static int StatusBars() => 1;
        }
    }
    public sealed class Insets : Java.Lang.Object
    {
        public int Left { get; }
        public int Top { get; }
        public int Right { get; }
        public int Bottom { get; }
    }

    public class Window : Java.Lang.Object
    {
        readonly Activity _activity;
        internal Window(Activity activity, View decor) { _activity = activity; DecorView = decor; }
        public View DecorView { get; }
        public View CurrentFocus => Device.Focused is View f && f.RootView == DecorView ? f : null;
        public WindowManagerFlags Flags { get; private set; }
        public SoftInput SoftInputMode { get; private set; }
        public Color StatusBarColor { get; private set; }
        public Color NavigationBarColor { get; set; }
        public Drawable BackgroundDrawable { get; private set; }
        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;
        public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;
        public void SetSoftInputMode(SoftInput mode) => SoftInputMode = mode;
        public void SetStatusBarColor(Color color) => StatusBarColor = color;
        public void SetBackgroundDrawable(Drawable drawable) => BackgroundDrawable = drawable;
        public void SetBackgroundDrawableResource(int resId) => BackgroundDrawable = Drawable.FromResource(DecorView.Context, resId);
        /// <summary>
        /// SetDimAmount and SetGravity do nothing here. Android applies both to the window's
        /// attributes.
        /// </summary>
        public void SetDimAmount(float amount) { }
        public void SetLayout(int width, int height) => DecorView.LayoutParameters = new ViewGroup.LayoutParams(width, height);
        public void SetGravity(GravityFlags gravity) { }
    }
}

namespace Android.Views.Animations
{
    public class Animation : Java.Lang.Object
    {
        public long Duration { get; set; }
        public bool HasEnded { get; private set; }
        public event EventHandler<AnimationEndEventArgs> AnimationEnd;
        public event EventHandler<AnimationStartEventArgs> AnimationStart;
        internal void Run()
        {
            AnimationStart?.Invoke(this, new AnimationStartEventArgs(this));
            HasEnded = true;
            Device.Post(() => AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this)));
        }
        public class AnimationEndEventArgs : EventArgs { public AnimationEndEventArgs(Animation a) { Animation = a; } public Animation Animation { get; } }
        public class AnimationStartEventArgs : EventArgs { public AnimationStartEventArgs(Animation a) { Animation = a; } public Animation Animation { get; } }
    }
    public class AlphaAnimation : Animation
    {
        public AlphaAnimation(float fromAlpha, float toAlpha) { }
    }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction { Unspecified = 0, None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6 }
    [Flags] public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1 }
    [Flags] public enum ShowFlags { Implicit = 1, Forced = 2 }
    public sealed class InputMethodManager : Java.Lang.Object
    {
        /// <summary>Whether the soft keyboard is up.</summary>
        public static bool IsShowing { get; private set; }
        /// <summary>
        /// Returns true even when the keyboard was already hidden. Android returns whether a hide
        /// actually took place.
        /// </summary>
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) { IsShowing = false; return true; }
        public bool ShowSoftInput(View view, ShowFlags flags) { IsShowing = true; return true; }
    }
}

namespace Android.Animation
{
    public class Animator : Java.Lang.Object
    {
        readonly List<IAnimatorListener> _listeners = new();
        public virtual long StartDelay { get; set; }
        public virtual long Duration { get; set; }
        public event EventHandler AnimationEnd;
        public event EventHandler AnimationStart;
        public void AddListener(IAnimatorListener listener) => _listeners.Add(listener);
        public virtual Animator SetDuration(long duration) { Duration = duration; return this; }
        // No frames: an animator jumps to its end value at once.
        [ThreadStatic] static int _ending;
        public virtual void Start()
        {
            // A start from an end handler (an animation loop) waits for its delay and duration, so loops don't recurse.
            if (_ending > 0) { Device.PostDelayed(Start, Math.Max(StartDelay + Duration, 1)); return; }
            AnimationStart?.Invoke(this, EventArgs.Empty);
            foreach (var l in _listeners.ToList()) l.OnAnimationStart(this);
            Run();
            _ending++;
            try
            {
                foreach (var l in _listeners.ToList()) l.OnAnimationEnd(this);
                AnimationEnd?.Invoke(this, EventArgs.Empty);
            }
            finally { _ending--; }
        }
        public virtual void Cancel() { foreach (var l in _listeners.ToList()) l.OnAnimationCancel(this); }
        protected virtual void Run() { }
        public interface IAnimatorListener : IJavaObject
        {
            void OnAnimationCancel(Animator animation);
            void OnAnimationEnd(Animator animation);
            void OnAnimationRepeat(Animator animation);
            void OnAnimationStart(Animator animation);
        }
    }
    public class AnimatorSet : Animator
    {
        Animator[] _items = Array.Empty<Animator>();
        public void PlayTogether(params Animator[] items) => _items = items;
        protected override void Run() { foreach (var a in _items) a.Start(); }
    }
    public class ValueAnimator : Animator
    {
        readonly List<IAnimatorUpdateListener> _updates = new();
        protected object[] Values;
        public Java.Lang.Object AnimatedValue { get; protected set; }
        public static ValueAnimator OfInt(params int[] values) => new() { Values = values.Cast<object>().ToArray() };
        public static ValueAnimator OfFloat(params float[] values) => new() { Values = values.Cast<object>().ToArray() };
        public new ValueAnimator SetDuration(long duration) { Duration = duration; return this; }
        public void AddUpdateListener(IAnimatorUpdateListener listener) => _updates.Add(listener);
        protected override void Run()
        {
            if (Values is { Length: > 0 }) AnimatedValue = Java.Lang.Object.FromValue(Values[^1]);
            Apply();
            // Update listeners hear only one update, which already holds the last value. Android
            // calls them on every frame, starting from the first value.
            foreach (var l in _updates.ToList()) l.OnAnimationUpdate(this);
        }
        protected virtual void Apply() { }
        public interface IAnimatorUpdateListener : IJavaObject { void OnAnimationUpdate(ValueAnimator animation); }
    }
    public class ObjectAnimator : ValueAnimator
    {
        Java.Lang.Object _target;
        string _property;
        public static ObjectAnimator OfFloat(Java.Lang.Object target, string propertyName, params float[] values) =>
            new() { _target = target, _property = propertyName, Values = values.Cast<object>().ToArray() };
        public new ObjectAnimator SetDuration(long duration) { Duration = duration; return this; }
        protected override void Apply()
        {
            // Only alpha, translationX and translationY on a View are set here, and other property
            // names are ignored. Android finds a setter for any named property and fails when none
            // exists.
            if (_target is not Android.Views.View v || Values.Length == 0) return;
            var end = (float)Values[^1];
            switch (_property)
            {
                case "alpha": v.Alpha = end; break;
                case "translationX": v.TranslationX = end; break;
                case "translationY": v.TranslationY = end; break;
            }
        }
    }
}
