// Stand-in for MvvmCross.DroidX.RecyclerView (not served by NuGet here): the bindable recycler view, its adapter (items source, templates, item click) and view holders.
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Input;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace MvvmCross.DroidX.RecyclerView.ItemTemplates
{
    public interface IMvxTemplateSelector
    {
        int ItemTemplateId { get; set; }
        int GetItemViewType(object forItemObject);
        int GetItemLayoutId(int fromViewType);
    }

    /// <summary>One template for every item: its layout id is the view type.</summary>
    public class MvxDefaultTemplateSelector : IMvxTemplateSelector
    {
        public MvxDefaultTemplateSelector(int itemTemplateId) => ItemTemplateId = itemTemplateId;
        public int ItemTemplateId { get; set; }
        public int GetItemViewType(object forItemObject) => ItemTemplateId;
        public int GetItemLayoutId(int fromViewType) => fromViewType;
    }
}

namespace MvvmCross.DroidX.RecyclerView.Model
{
    public class MvxViewHolderBoundEventArgs
    {
        public MvxViewHolderBoundEventArgs(int itemPosition, object dataContext, AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder)
        {
            ItemPosition = itemPosition;
            DataContext = dataContext;
            Holder = holder;
        }

        public int ItemPosition { get; }
        public object DataContext { get; }
        public AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder Holder { get; }
    }
}

namespace MvvmCross.DroidX.RecyclerView
{
    using AndroidX.RecyclerView.Widget;
    using MvvmCross.DroidX.RecyclerView.ItemTemplates;

    public interface IMvxRecyclerViewHolder : IMvxBindingContextOwner
    {
        object DataContext { get; set; }
        event EventHandler Click;
        event EventHandler LongClick;
    }

    /// <summary>An item view with its own binding context; the data context is the item. Click/LongClick relay the item view's.</summary>
    public class MvxRecyclerViewHolder : RecyclerView.ViewHolder, IMvxRecyclerViewHolder
    {
        public MvxRecyclerViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView)
        {
            BindingContext = context;
            itemView.Click += (_, e) => Click?.Invoke(this, e);
            itemView.LongClick += (_, e) => LongClick?.Invoke(this, e);
        }

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        public event EventHandler Click;
        public event EventHandler LongClick;
    }

    /// <summary>
    /// Adapter over ItemsSource (refreshed on CollectionChanged): a view type per item from the template selector,
    /// item views inflated with their own binding context (data context = the item), ItemClick/ItemLongClick run
    /// with the item. View positions map to source positions through GetItemsSourcePosition.
    /// </summary>
    public class MvxRecyclerAdapter : RecyclerView.Adapter
    {
        private IEnumerable _itemsSource;
        private IMvxTemplateSelector _itemTemplateSelector;

        public MvxRecyclerAdapter()
        {
        }

        public MvxRecyclerAdapter(IMvxAndroidBindingContext bindingContext) => BindingContext = bindingContext;

        public IMvxAndroidBindingContext BindingContext { get; set; }

        public ICommand ItemClick { get; set; }

        public ICommand ItemLongClick { get; set; }

        public virtual IMvxTemplateSelector ItemTemplateSelector
        {
            get => _itemTemplateSelector;
            set
            {
                _itemTemplateSelector = value;
                NotifyDataSetChanged();
            }
        }

        public int ItemTemplateId
        {
            get => ItemTemplateSelector?.ItemTemplateId ?? 0;
            set
            {
                if (ItemTemplateSelector == null) ItemTemplateSelector = new MvxDefaultTemplateSelector(value);
                else ItemTemplateSelector.ItemTemplateId = value;
                NotifyDataSetChanged();
            }
        }

        public virtual IEnumerable ItemsSource
        {
            get => _itemsSource;
            set
            {
                if (ReferenceEquals(_itemsSource, value)) return;
                if (_itemsSource is INotifyCollectionChanged oldItems) oldItems.CollectionChanged -= OnItemsSourceCollectionChanged;
                _itemsSource = value;
                if (_itemsSource is INotifyCollectionChanged newItems) newItems.CollectionChanged += OnItemsSourceCollectionChanged;
                NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Any change in the items source, whatever its action, leads here to a full
        /// NotifyDataSetChanged on the main thread. MvvmCross's adapter instead sends item-level
        /// notices for adds, removes, moves and replacements, and only reloads everything on a
        /// reset. This stub also holds a strong CollectionChanged subscription, where MvvmCross
        /// subscribes weakly. As a result, a collection kept alive elsewhere keeps this adapter
        /// alive until ItemsSource is changed.
        /// </summary>
        private void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            => MvxMainThreadAsyncDispatcher.Current.ExecuteOnMainThreadAsync(NotifyDataSetChanged);

        public override int ItemCount => _itemsSource?.Cast<object>().Count() ?? 0;

        protected virtual int GetItemsSourcePosition(int viewPosition) => viewPosition;

        public virtual object GetItem(int viewPosition)
        {
            var position = GetItemsSourcePosition(viewPosition);
            return position < 0 ? null : _itemsSource?.Cast<object>().ElementAtOrDefault(position);
        }

        /// <summary>The view type is the selector's type for the item; OnCreateViewHolder inflates the layout GetItemLayoutId gives for it.</summary>
        public override int GetItemViewType(int position) => ItemTemplateSelector?.GetItemViewType(GetItem(position)) ?? 0;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemContext = new MvxAndroidBindingContext(parent.Context, BindingContext?.LayoutInflaterHolder);
            // No template (yet): an empty row stands in, until an adapter with templates takes over.
            var layoutId = ItemTemplateSelector?.GetItemLayoutId(viewType) ?? viewType;
            var view = layoutId == 0 ? new FrameLayout(parent.Context) : itemContext.BindingInflate(layoutId, parent, false);
            var holder = new MvxRecyclerViewHolder(view, itemContext);
            holder.Click += OnItemViewClick;
            holder.LongClick += OnItemViewLongClick;
            return holder;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (holder is IMvxRecyclerViewHolder mvxHolder) mvxHolder.DataContext = GetItem(position);
        }

        public override void OnViewRecycled(Java.Lang.Object holder)
        {
            if (holder is IMvxRecyclerViewHolder mvxHolder) mvxHolder.DataContext = null;
        }

        protected virtual void OnItemViewClick(object sender, EventArgs e) => Execute(ItemClick, (sender as IMvxRecyclerViewHolder)?.DataContext);

        protected virtual void OnItemViewLongClick(object sender, EventArgs e) => Execute(ItemLongClick, (sender as IMvxRecyclerViewHolder)?.DataContext);

        private static void Execute(ICommand command, object item)
        {
            if (command != null && command.CanExecute(item)) command.Execute(item);
        }
    }

    /// <summary>
    /// RecyclerView with a MvxRecyclerAdapter (vertical LinearLayoutManager by default). Reads MvxItemTemplate
    /// ("@layout/...") and MvxTemplateSelector (a class name) from its layout element; its adapter binds with the
    /// binding context being inflated. A new adapter takes over the old one's items source, template selector and
    /// item commands where it has none of its own.
    /// </summary>
    public class MvxRecyclerView : RecyclerView
    {
        public MvxRecyclerView(Context context, IAttributeSet attrs) : this(context, attrs, 0, new MvxRecyclerAdapter())
        {
        }

        public MvxRecyclerView(Context context, IAttributeSet attrs, int defStyle, MvxRecyclerAdapter adapter) : base(context, attrs, defStyle)
        {
            adapter.BindingContext ??= MvxLayoutInflater.CurrentBindingContext;
            if (attrs?.GetAttributeValue(null, "MvxTemplateSelector") is { Length: > 0 } selector)
                adapter.ItemTemplateSelector = (IMvxTemplateSelector)Activator.CreateInstance(FindType(selector)
                    ?? throw new TypeLoadException($"MvxTemplateSelector {selector} not found"));
            if (ResourceIdManager.ResolveReference(attrs?.GetAttributeValue(null, "MvxItemTemplate")) is var template and not 0)
                adapter.ItemTemplateId = template;
            SetLayoutManager(new LinearLayoutManager(context));
            SetAdapter(adapter);
        }

        protected MvxRecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public MvxRecyclerAdapter Adapter
        {
            get => GetAdapter() as MvxRecyclerAdapter;
            set => SetAdapter(value);
        }

        public override void SetAdapter(RecyclerView.Adapter adapter)
        {
            if (adapter is MvxRecyclerAdapter next && GetAdapter() is MvxRecyclerAdapter current && next != current)
            {
                next.BindingContext ??= current.BindingContext;
                next.ItemTemplateSelector ??= current.ItemTemplateSelector;
                next.ItemClick ??= current.ItemClick;
                next.ItemLongClick ??= current.ItemLongClick;
                next.ItemsSource ??= current.ItemsSource;
            }
            base.SetAdapter(adapter);
        }

        public IEnumerable ItemsSource
        {
            get => Adapter?.ItemsSource;
            set => Adapter.ItemsSource = value;
        }

        public int ItemTemplateId
        {
            get => Adapter?.ItemTemplateId ?? 0;
            set => Adapter.ItemTemplateId = value;
        }

        public IMvxTemplateSelector ItemTemplateSelector
        {
            get => Adapter?.ItemTemplateSelector;
            set => Adapter.ItemTemplateSelector = value;
        }

        public ICommand ItemClick
        {
            get => Adapter?.ItemClick;
            set => Adapter.ItemClick = value;
        }

        public ICommand ItemLongClick
        {
            get => Adapter?.ItemLongClick;
            set => Adapter.ItemLongClick = value;
        }

        private static Type FindType(string name)
        {
            var typeName = name.Split(',')[0].Trim();
            return Type.GetType(name.Trim()) ?? AppDomain.CurrentDomain.GetAssemblies()
                .Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null);
        }
    }
}
