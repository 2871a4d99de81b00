/*
 * Extends an MvvmCross RecyclerView with an optional header row and an optional footer row, whose
 * layouts come from XML attributes, plus a bindable Scroll command. The nested adapter adds one
 * slot for each template that is set, placing the header at position 0 and the footer after the
 * last item. Each of those slots gets a placeholder view type, which is swapped for the template's
 * layout id when its view holder is created. Header and footer holders are bound to the adapter's
 * own data context rather than to an item. A scroll listener is attached in Initialize and removed
 * in Dispose, and it runs Scroll when the last visible position moves forward.
 */
using System;
using System.Windows.Input;
using Android.Content;
using Android.Runtime;
using Android.Util;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Binding;
using MvvmCross.Binding.Attributes;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.DroidX.RecyclerView.Model;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Selrerix.Mobile.Droid.Views;

[Register("selrerix.mobile.droid.views.AdvancedRecyclerView")]
public class AdvancedRecyclerView : MvxRecyclerView
{
    private ScrollWatcherListener? _scrollWatcherListener;

    /// <summary>
    /// The handle constructor does not call Initialize, so a view created this way has no scroll
    /// listener and no templates read from attributes.
    /// </summary>
    protected AdvancedRecyclerView(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer) { }

    public AdvancedRecyclerView(Context context, IAttributeSet attrs)
        : base(context, attrs, 0, new AdvancedRecyclerViewAdapter())
    {
        Initialize(context, attrs);
    }

    public AdvancedRecyclerView(Context context, IAttributeSet attrs, int defStyle)
        : base(context, attrs, defStyle, new AdvancedRecyclerViewAdapter())
    {
        Initialize(context, attrs);
    }

    /// <summary>
    /// Returns null if the base adapter has been replaced with one of another type, and then the
    /// header and footer setters below do nothing.
    /// </summary>
    public new AdvancedRecyclerViewAdapter? Adapter
    {
        get => base.Adapter as AdvancedRecyclerViewAdapter;
        set => base.Adapter = value;
    }

    public int? HeaderTemplateId
    {
        get => Adapter?.HeaderTemplateId;
        set
        {
            if (Adapter != null)
                Adapter.HeaderTemplateId = value;
        }
    }

    public int? FooterTemplateId
    {
        get => Adapter?.FooterTemplateId;
        set
        {
            if (Adapter != null)
                Adapter.FooterTemplateId = value;
        }
    }

    /// <summary>
    /// Writes are dropped while no listener exists, and reads then return null.
    /// </summary>
    [MvxSetToNullAfterBinding]
    public ICommand? Scroll
    {
        get => _scrollWatcherListener?.Scroll;
        set
        {
            if (_scrollWatcherListener != null)
                _scrollWatcherListener.Scroll = value;
        }
    }

    /// <summary>
    /// A template attribute that is missing yields the -1 default and leaves its id null, so the
    /// adapter adds no slot for it. The styled array is recycled before the listener is created.
    /// </summary>
    private void Initialize(Context context, IAttributeSet? attrs)
    {
        var arr = context.Theme.ObtainStyledAttributes(attrs, Resource.Styleable.AdvancedRecyclerView, 0, 0);
        var headerTemplateId = arr.GetResourceId(Resource.Styleable.AdvancedRecyclerView_headerTemplate, -1);
        if (headerTemplateId != -1)
            HeaderTemplateId = headerTemplateId;

        var footerTemplateId = arr.GetResourceId(Resource.Styleable.AdvancedRecyclerView_footerTemplate, -1);
        if (footerTemplateId != -1)
            FooterTemplateId = footerTemplateId;

        arr.Recycle();

        _scrollWatcherListener = new ScrollWatcherListener(this);
        AddOnScrollListener(_scrollWatcherListener);
    }

    protected override void Dispose(bool disposing)
    {
        // The listener is detached only on explicit disposal, not when called from a finalizer.
        if (disposing)
        {
            RemoveOnScrollListener(_scrollWatcherListener);
            _scrollWatcherListener = null;
        }

        base.Dispose(disposing);
    }

    public class AdvancedRecyclerViewAdapter : MvxRecyclerAdapter
    {
        private int? _headerTemplateId;
        private int? _footerTemplateId;

        /// <summary>
        /// These negative placeholders are returned by GetItemViewType and replaced with the real
        /// template ids in OnCreateViewHolder.
        /// </summary>
        public const int HeaderItemType = -1;
        public const int FooterItemType = -2;

        public AdvancedRecyclerViewAdapter() { }

        public AdvancedRecyclerViewAdapter(IMvxAndroidBindingContext bindingContext)
            : base(bindingContext) { }

        public int? HeaderTemplateId
        {
            get => _headerTemplateId;
            set => _headerTemplateId = value;
        }

        public int? FooterTemplateId
        {
            get => _footerTemplateId;
            set => _footerTemplateId = value;
        }

        public event Action<MvxViewHolderCreatedEventArgs> MvxViewHolderCreated;
        public event Action<MvxViewHolderBoundEventArgs> MvxHeaderViewHolderBound;
        public event Action<MvxViewHolderBoundEventArgs> MvxFooterViewHolderBound;

        /// <summary>
        /// Adds one for each set template. For example, 3 items with both a header and a footer
        /// give a count of 5.
        /// </summary>
        public override int ItemCount
        {
            get
            {
                return base.ItemCount + (_headerTemplateId.HasValue ? 1 : 0) + (_footerTemplateId.HasValue ? 1 : 0);
            }
        }

        public override int GetItemViewType(int position)
        {
            if (position == 0 && _headerTemplateId.HasValue)
                return HeaderItemType;

            // The footer position is the base count plus one if a header exists. With 3 items and
            // a header, the footer is at position 4.
            if (position == (base.ItemCount + (_headerTemplateId.HasValue ? 1 : 0)) && _footerTemplateId.HasValue)
                return FooterItemType;

            return base.GetItemViewType(position);
        }

        protected override int GetItemsSourcePosition(int viewPosition)
        {
            if (viewPosition == 0 && _headerTemplateId.HasValue)
                return HeaderItemType;

            if (viewPosition == (base.ItemCount + (_headerTemplateId.HasValue ? 1 : 0)) && _footerTemplateId.HasValue)
                return HeaderItemType;

            // With a header, view positions 1 to 3 map to source positions 0 to 2.
            return _headerTemplateId.HasValue ? viewPosition - 1 : base.GetItemsSourcePosition(viewPosition);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(Android.Views.ViewGroup parent, int viewType)
        {
            var itemType = viewType;

            // The base adapter receives the layout id as the item template, but the event receives
            // the original viewType, so subscribers can tell header and footer holders apart.
            if (viewType == HeaderItemType)
                itemType = _headerTemplateId!.Value;
            else if (viewType == FooterItemType)
                itemType = _footerTemplateId!.Value;

            var holder = base.OnCreateViewHolder(parent, itemType);

            OnMvxViewHolderCreated(viewType, holder);
            return holder;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // The type is recomputed from the position, because this method receives only a
            // position.
            var itemType = GetItemViewType(position);

            if (itemType == HeaderItemType || itemType == FooterItemType)
            {
                if (holder is MvxRecyclerViewHolder mvxHolder)
                {
                    // Header and footer rows show the adapter's own data context, which may be
                    // null if no binding context is set.
                    mvxHolder.DataContext = BindingContext?.DataContext;
                    OnMvxHeaderFooterViewHolderBound(position, BindingContext?.DataContext, holder, itemType);
                }
            }
            else
            {
                base.OnBindViewHolder(holder, position);
            }
        }

        protected virtual void OnMvxViewHolderCreated(int itemType, RecyclerView.ViewHolder holder)
        {
            MvxViewHolderCreated?.Invoke(new MvxViewHolderCreatedEventArgs(itemType, holder));
        }

        protected virtual void OnMvxHeaderFooterViewHolderBound(int position, object dataContext, RecyclerView.ViewHolder holder, int itemType)
        {
            if (itemType == HeaderItemType)
                MvxHeaderViewHolderBound?.Invoke(new MvxViewHolderBoundEventArgs(position, dataContext, holder));
            else
                MvxFooterViewHolderBound?.Invoke(new MvxViewHolderBoundEventArgs(position, dataContext, holder));
        }
    }

    public class MvxViewHolderCreatedEventArgs
    {
        public MvxViewHolderCreatedEventArgs(int itemType, RecyclerView.ViewHolder holder)
        {
            ItemType = itemType;
            Holder = holder;
        }

        public int ItemType { get; }
        public RecyclerView.ViewHolder Holder { get; }
    }

    /// <summary>
    /// The layout manager is captured once at construction, and any manager that is not a
    /// LinearLayoutManager turns OnScrolled into a no-op.
    /// </summary>
    private class ScrollWatcherListener : RecyclerView.OnScrollListener
    {
        private int _lastPosition;
        private LinearLayoutManager? _layoutManager;

        public ScrollWatcherListener(RecyclerView recyclerView)
        {
            _layoutManager = recyclerView.GetLayoutManager() as LinearLayoutManager;
        }

        [MvxSetToNullAfterBinding]
        public ICommand? Scroll { get; set; }

        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            base.OnScrolled(recyclerView, dx, dy);

            if (_layoutManager == null)
                return;

            // Scroll runs only when the last visible position goes past the previous one. For
            // example, moving from 7 to 9 runs it with 9. Moving back to 5 does not run it but
            // stores 5, so a later move to 6 runs it again. Positions are adapter positions, so
            // they include the header slot.
            var position = _layoutManager.FindLastVisibleItemPosition();
            if (position > _lastPosition && Scroll != null && Scroll.CanExecute(position))
                Scroll.Execute(position);

            _lastPosition = position;
        }
    }
}
