// Stand-in for AndroidX RecyclerView and ViewPager (Xamarin.AndroidX bindings): the list asks its adapter for every item and holds the bound item views; a viewport of VisibleItems rows scrolls.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Database;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    public class RecyclerView : ViewGroup
    {
        public const int ScrollStateIdle = 0, ScrollStateDragging = 1, ScrollStateSettling = 2, NoPosition = -1;
        readonly List<ViewHolder> _holders = new();
        readonly List<OnScrollListener> _scrollListeners = new();
        readonly List<IOnItemTouchListener> _touchListeners = new();
        readonly List<ItemDecoration> _decorations = new();
        Adapter _adapter;
        LayoutManager _layout;

        public RecyclerView(Context context) : base(context) { }
        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool HasFixedSize { get; set; }
        public ItemAnimator Animator { get; private set; }
        public void SetHasFixedSize(bool hasFixedSize) => HasFixedSize = hasFixedSize;
        public virtual void SetAdapter(Adapter adapter)
        {
            if (_adapter == adapter) return;
            _adapter?.Attached.Remove(this);
            _adapter = adapter;
            adapter?.Attached.Add(this);
            // As on Android, the items are bound on the next layout pass, not inside SetAdapter.
            Android.App.Device.Post(Populate);
        }
        public Adapter GetAdapter() => _adapter;
        public void SetLayoutManager(LayoutManager layout) { _layout = layout; if (layout != null) layout.RecyclerView = this; }
        public LayoutManager GetLayoutManager() => _layout;
        public void SetItemAnimator(ItemAnimator animator) => Animator = animator;
        public void AddItemDecoration(ItemDecoration decor) => _decorations.Add(decor);
        public void AddOnScrollListener(OnScrollListener listener) => _scrollListeners.Add(listener);
        public void RemoveOnScrollListener(OnScrollListener listener) => _scrollListeners.Remove(listener);
        public void AddOnItemTouchListener(IOnItemTouchListener listener) => _touchListeners.Add(listener);
        public void RemoveOnItemTouchListener(IOnItemTouchListener listener) => _touchListeners.Remove(listener);
        public override bool DispatchTouchEvent(MotionEvent e) => _touchListeners.ToList().Any(l => l.OnInterceptTouchEvent(this, e)) || base.DispatchTouchEvent(e);

        public IReadOnlyList<ViewHolder> ViewHolders => _holders;
        public ViewHolder FindViewHolderForAdapterPosition(int position) => _holders.FirstOrDefault(h => h.AdapterPosition == position);
        public ViewHolder GetChildViewHolder(View child) => _holders.FirstOrDefault(h => h.ItemView == child);
        public int GetChildAdapterPosition(View child) => GetChildViewHolder(child)?.AdapterPosition ?? NoPosition;
        /// <summary>Rows are taken as ItemHeight pixels tall, starting at the first visible one.</summary>
        public View FindChildViewUnder(float x, float y) => GetChildAt((_layout?.FirstVisible ?? 0) + (int)(y / LayoutManager.ItemHeight));

        /// <summary>A user's tap on a row: down and up reach the touch listeners first; unless one takes the touch, the row gets the click.</summary>
        public bool TapItem(int position)
        {
            var y = (position - (_layout?.FirstVisible ?? 0)) * LayoutManager.ItemHeight + 1;
            var taken = false;
            foreach (var action in new[] { MotionEventActions.Down, MotionEventActions.Up })
                taken |= _touchListeners.ToList().Any(l => l.OnInterceptTouchEvent(this, new MotionEvent(action, 1, y)));
            return taken || _holders[position].ItemView.PerformClick();
        }

        /// <summary>A user's drag: the viewport moves by dy pixels (ItemHeight per row) and the scroll listeners hear it.</summary>
        public void ScrollBy(int dx, int dy)
        {
            foreach (var l in _scrollListeners.ToList()) l.OnScrollStateChanged(this, ScrollStateDragging);
            // Pixels become whole rows by integer division. A 150-pixel drag moves no rows, and a
            // 450-pixel drag moves two, where Android scrolls by the exact pixel.
            _layout?.Move(dy != 0 ? dy : dx);
            foreach (var l in _scrollListeners.ToList()) l.OnScrolled(this, dx, dy);
            foreach (var l in _scrollListeners.ToList()) l.OnScrollStateChanged(this, ScrollStateIdle);
        }
        public void ScrollToPosition(int position) => _layout?.ScrollToPosition(position);
        public void SmoothScrollToPosition(int position)
        {
            var from = _layout?.FirstVisible ?? 0;
            // The jump is made at once through ScrollBy. Listeners therefore see Dragging and then
            // Idle, never the Settling state and per-frame OnScrolled calls of an animated scroll.
            ScrollBy(0, (position - from) * LayoutManager.ItemHeight);
        }
        /// <summary>
        /// Depends only on the layout's orientation and ignores direction. It stays true at either
        /// end of the list, where Android reports false once no further scroll is possible.
        /// </summary>
        public override bool CanScrollVertically(int direction) => _layout?.CanScrollVertically() ?? false;
        public override bool CanScrollHorizontally(int direction) => _layout?.CanScrollHorizontally() ?? false;

        /// <summary>Recreates every item view: OnViewRecycled for the old holders, then create + bind per position.</summary>
        internal void Populate()
        {
            // Unlike Android, which binds only the rows on screen and reuses holders, each change
            // drops every holder and creates and binds a fresh one for every position.
            foreach (var h in _holders) _adapter?.OnViewRecycled(h);
            _holders.Clear();
            RemoveAllViews();
            if (_adapter == null) return;
            var n = _adapter.ItemCount;
            for (int i = 0; i < n; i++)
            {
                var type = _adapter.GetItemViewType(i);
                var holder = _adapter.OnCreateViewHolder(this, type);
                holder.ItemViewType = type;
                holder.AdapterPosition = i;
                _adapter.OnBindViewHolder(holder, i);
                // The offsets go into a new Rect that is then thrown away, so decorations never
                // change the item layout.
                foreach (var d in _decorations) d.GetItemOffsets(new Rect(), holder.ItemView, this, new State());
                _holders.Add(holder);
                if (holder.ItemView.Parent == null) AddView(holder.ItemView);
            }
        }

        public abstract class Adapter : Java.Lang.Object
        {
            internal readonly List<RecyclerView> Attached = new();
            protected Adapter() { }
            protected Adapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public abstract int ItemCount { get; }
            public virtual int GetItemViewType(int position) => 0;
            public virtual long GetItemId(int position) => NoPosition;
            public bool HasStableIds { get; set; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public virtual void OnViewRecycled(Java.Lang.Object holder) { }
            /// <summary>
            /// Each Notify call repopulates the attached lists right away and in full. Android
            /// ignores the positions given and defers binding to the next layout pass.
            /// </summary>
            void Changed() { foreach (var rv in Attached.ToList()) rv.Populate(); }
            public void NotifyDataSetChanged() => Changed();
            public void NotifyItemChanged(int position) => Changed();
            public void NotifyItemChanged(int position, Java.Lang.Object payload) => Changed();
            public void NotifyItemInserted(int position) => Changed();
            public void NotifyItemRemoved(int position) => Changed();
            public void NotifyItemMoved(int fromPosition, int toPosition) => Changed();
            public void NotifyItemRangeChanged(int positionStart, int itemCount) => Changed();
            public void NotifyItemRangeInserted(int positionStart, int itemCount) => Changed();
            public void NotifyItemRangeRemoved(int positionStart, int itemCount) => Changed();
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView) { ItemView = itemView ?? throw new ArgumentNullException(nameof(itemView)); }
            public View ItemView { get; }
            public int AdapterPosition { get; internal set; } = NoPosition;
            public int BindingAdapterPosition => AdapterPosition;
            public int LayoutPosition => AdapterPosition;
            public int ItemViewType { get; internal set; }
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            /// <summary>Rows on screen at once, and the height taken for a row.</summary>
            public static int VisibleItems { get; set; } = 8;
            public const int ItemHeight = 200;
            internal RecyclerView RecyclerView;
            internal int FirstVisible;
            public int ItemCount => RecyclerView?.GetAdapter()?.ItemCount ?? 0;
            public int ChildCount => RecyclerView?.ChildCount ?? 0;
            public virtual bool CanScrollHorizontally() => false;
            public virtual bool CanScrollVertically() => false;
            public virtual bool CheckLayoutParams(LayoutParams lp) => lp != null;
            public virtual void ScrollToPosition(int position) => FirstVisible = Math.Clamp(position, 0, Math.Max(0, ItemCount - 1));
            internal void Move(int pixels) => ScrollToPosition(FirstVisible + pixels / ItemHeight);
            public int FindFirstVisibleItemPosition() => ItemCount == 0 ? NoPosition : FirstVisible;
            public int FindLastVisibleItemPosition() => ItemCount == 0 ? NoPosition : Math.Min(FirstVisible + VisibleItems, ItemCount) - 1;
            public int FindFirstCompletelyVisibleItemPosition() => FindFirstVisibleItemPosition();
            public int FindLastCompletelyVisibleItemPosition() => FindLastVisibleItemPosition();
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
        }
        public class State : Java.Lang.Object { }
        public class ItemAnimator : Java.Lang.Object { }
        public class ItemDecoration : Java.Lang.Object
        {
            public virtual void GetItemOffsets(Rect outRect, View view, RecyclerView parent, State state) { }
        }
        public abstract class OnScrollListener : Java.Lang.Object
        {
            public virtual void OnScrollStateChanged(RecyclerView recyclerView, int newState) { }
            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy) { }
        }
        public interface IOnItemTouchListener : IJavaObject
        {
            bool OnInterceptTouchEvent(RecyclerView rv, MotionEvent e);
            void OnTouchEvent(RecyclerView rv, MotionEvent e);
            void OnRequestDisallowInterceptTouchEvent(bool disallowIntercept);
        }
        public class SimpleOnItemTouchListener : Java.Lang.Object, IOnItemTouchListener
        {
            public virtual bool OnInterceptTouchEvent(RecyclerView rv, MotionEvent e) => false;
            public virtual void OnTouchEvent(RecyclerView rv, MotionEvent e) { }
            public virtual void OnRequestDisallowInterceptTouchEvent(bool disallowIntercept) { }
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0, Vertical = 1;
        public LinearLayoutManager(Context context) : this(context, Vertical, false) { }
        public LinearLayoutManager(Context context, int orientation, bool reverseLayout) { Orientation = orientation; ReverseLayout = reverseLayout; }
        public int Orientation { get; set; }
        public bool ReverseLayout { get; set; }
        public bool StackFromEnd { get; set; }
        public override bool CanScrollHorizontally() => Orientation == Horizontal;
        public override bool CanScrollVertically() => Orientation == Vertical;
    }

    public class GridLayoutManager : LinearLayoutManager
    {
        public GridLayoutManager(Context context, int spanCount) : base(context) { SpanCount = spanCount; }
        public GridLayoutManager(Context context, int spanCount, int orientation, bool reverseLayout) : base(context, orientation, reverseLayout) { SpanCount = spanCount; }
        public int SpanCount { get; set; }
    }
}

namespace AndroidX.ViewPager.Widget
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public const int PositionUnchanged = -1, PositionNone = -2;
        readonly List<DataSetObserver> _observers = new();
        public abstract int Count { get; }
        public abstract bool IsViewFromObject(View view, Java.Lang.Object @object);
        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => throw new NotSupportedException("InstantiateItem is not implemented");
        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) { }
        public virtual int GetItemPosition(Java.Lang.Object @object) => PositionUnchanged;
        public void NotifyDataSetChanged() { foreach (var o in _observers.ToList()) o.OnChanged(); }
        public void RegisterDataSetObserver(DataSetObserver observer) => _observers.Add(observer);
        public void UnregisterDataSetObserver(DataSetObserver observer) => _observers.Remove(observer);
    }

    /// <summary>Instantiates every page of its adapter (the adapter adds each page view to the pager) and keeps the current one.</summary>
    public class ViewPager : ViewGroup
    {
        readonly List<Java.Lang.Object> _pages = new();
        readonly Observer _observer;
        PagerAdapter _adapter;
        int _current;
        public ViewPager(Context context) : this(context, null) { }
        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { _observer = new Observer(this); }

        public event EventHandler<PageSelectedEventArgs> PageSelected;
        public PagerAdapter Adapter
        {
            get => _adapter;
            set
            {
                _adapter?.UnregisterDataSetObserver(_observer);
                DestroyPages();
                _adapter = value;
                _current = 0;
                _adapter?.RegisterDataSetObserver(_observer);
                Populate();
            }
        }
        public int OffscreenPageLimit { get; set; } = 1;
        public int CurrentItem { get => _current; set => SetCurrentItem(value, true); }
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            item = Math.Clamp(item, 0, Math.Max(0, (_adapter?.Count ?? 1) - 1));
            if (item == _current) return;
            _current = item;
            PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
        }
        void DestroyPages()
        {
            for (int i = 0; i < _pages.Count; i++) _adapter?.DestroyItem(this, i, _pages[i]);
            _pages.Clear();
        }
        void Populate()
        {
            if (_adapter == null) return;
            // Only pages reporting PositionNone get DestroyItem. Every page is then dropped and
            // instantiated again, where Android keeps the pages whose position is unchanged.
            for (int i = 0; i < _pages.Count; i++)
                if (_adapter.GetItemPosition(_pages[i]) == PagerAdapter.PositionNone) _adapter.DestroyItem(this, i, _pages[i]);
            _pages.Clear();
            RemoveAllViews();
            // Every page is instantiated, whatever OffscreenPageLimit holds. Android creates only
            // the current page and those within that limit.
            for (int i = 0; i < _adapter.Count; i++) _pages.Add(_adapter.InstantiateItem(this, i));
            if (_current >= _adapter.Count) _current = Math.Max(0, _adapter.Count - 1);
        }
        sealed class Observer : DataSetObserver
        {
            readonly ViewPager _pager;
            public Observer(ViewPager pager) { _pager = pager; }
            public override void OnChanged() => _pager.Populate();
        }
        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position) { Position = position; }
            public int Position { get; }
        }
    }
}
