// Stand-in for MvvmCross's Android binding (not served by NuGet here): the Android binding context, the binding layout inflater (applies each view's MvxBind attribute) and the bindable views the app uses.
using System.Collections;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Binding.Attributes;
using MvvmCross.Binding.Bindings;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace MvvmCross.Platforms.Android.Binding.BindingContext
{
    public interface IMvxAndroidBindingContext : IMvxBindingContext
    {
        IMvxLayoutInflaterHolder LayoutInflaterHolder { get; }
        /// <summary>Inflates the layout (attached to the parent when there is one) and binds every view's MvxBind attribute to this context.</summary>
        View BindingInflate(int resourceId, ViewGroup viewGroup);
        View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot);
    }

    public class MvxAndroidBindingContext : MvxBindingContext, IMvxAndroidBindingContext
    {
        private readonly Context _context;

        public MvxAndroidBindingContext(Context context, IMvxLayoutInflaterHolder layoutInflaterHolder, object source = null)
            : base(source)
        {
            _context = context;
            LayoutInflaterHolder = layoutInflaterHolder;
        }

        public IMvxLayoutInflaterHolder LayoutInflaterHolder { get; }

        public View BindingInflate(int resourceId, ViewGroup viewGroup) => BindingInflate(resourceId, viewGroup, viewGroup != null);

        public View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot)
        {
            var inflater = LayoutInflaterHolder?.LayoutInflater;
            var bindingInflater = inflater as MvxLayoutInflater
                ?? new MvxLayoutInflater(inflater?.Context ?? _context ?? viewGroup?.Context ?? Application.Context);
            return bindingInflater.BindingInflate(this, resourceId, viewGroup, attachToRoot);
        }
    }

    public static class MvxAndroidBindingContextHelpers
    {
        public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup viewGroup)
            => ((IMvxAndroidBindingContext)owner.BindingContext).BindingInflate(resourceId, viewGroup);

        public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup viewGroup, bool attachToRoot)
            => ((IMvxAndroidBindingContext)owner.BindingContext).BindingInflate(resourceId, viewGroup, attachToRoot);
    }
}

namespace MvvmCross.Platforms.Android.Binding.Views
{
    public interface IMvxLayoutInflaterHolder
    {
        LayoutInflater LayoutInflater { get; }
    }

    /// <summary>
    /// A layout inflater that, while a binding context's BindingInflate runs, collects the MvxBind attribute of every
    /// view it (or any other MvxLayoutInflater on this thread) inflates; when the inflation is done those bindings
    /// are parsed and registered with that context, in layout order.
    /// </summary>
    public class MvxLayoutInflater : LayoutInflater
    {
        [ThreadStatic] private static List<(IMvxAndroidBindingContext Context, List<(View View, string Text)> Pending)> _scopes;

        public MvxLayoutInflater(Context context) : base(context)
        {
        }

        protected MvxLayoutInflater(LayoutInflater original, Context newContext) : base(original, newContext)
        {
        }

        /// <summary>The binding context whose BindingInflate is running on this thread (the innermost), or null.</summary>
        public static IMvxAndroidBindingContext CurrentBindingContext => _scopes is { Count: > 0 } scopes ? scopes[^1].Context : null;

        public override LayoutInflater CloneInContext(Context newContext) => new MvxLayoutInflater(this, newContext);

        internal View BindingInflate(IMvxAndroidBindingContext context, int resourceId, ViewGroup root, bool attachToRoot)
        {
            var scope = (context, new List<(View, string)>());
            (_scopes ??= new()).Add(scope);
            View view;
            try
            {
                view = Inflate(resourceId, root, attachToRoot);
            }
            finally
            {
                _scopes.Remove(scope);
            }
            foreach (var (target, text) in scope.Item2)
            {
                List<MvxBindingDescription> descriptions;
                try
                {
                    descriptions = MvxSwissBindingParser.Parse(text);
                }
                catch (Exception e)
                {
                    MvxBindingHelpers.Error(e, $"bad MvxBind \"{text}\" on {target}");
                    continue;
                }
                foreach (var description in descriptions)
                    context.RegisterBinding(target, new MvxFullBinding(target, description));
            }
            return view;
        }

        protected override void OnViewInflated(View view, IAttributeSet attrs)
        {
            base.OnViewInflated(view, attrs);
            if (_scopes is { Count: > 0 } scopes && attrs?.GetAttributeValue(null, "MvxBind") is { Length: > 0 } text)
                scopes[^1].Pending.Add((view, text));
        }
    }

    /// <summary>
    /// A frame whose content is the layout named by templateId (or its MvxTemplate attribute), inflated with its own
    /// binding context when it first gets a data context.
    /// </summary>
    public class MvxFrameControl : FrameLayout, IMvxBindingContextOwner
    {
        private readonly int _templateId;
        private View _content;

        public MvxFrameControl(Context context, IAttributeSet attrs)
            : this(ResourceIdManager.ResolveReference(attrs?.GetAttributeValue(null, "MvxTemplate")), context, attrs)
        {
        }

        public MvxFrameControl(int templateId, Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _templateId = templateId;
            var bindingContext = new MvxAndroidBindingContext(context,
                context as IMvxLayoutInflaterHolder ?? MvxLayoutInflater.CurrentBindingContext?.LayoutInflaterHolder);
            BindingContext = bindingContext;
            this.DelayBind(() =>
            {
                if (Content == null && _templateId != 0)
                    Content = bindingContext.BindingInflate(_templateId, this, false);
            });
        }

        protected MvxFrameControl(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public IMvxBindingContext BindingContext { get; set; }

        [MvxSetToNullAfterBinding]
        public object DataContext
        {
            get => BindingContext?.DataContext;
            set => BindingContext.DataContext = value;
        }

        protected View Content
        {
            get => _content;
            set
            {
                _content = value;
                RemoveAllViews();
                if (value != null) AddView(value);
                OnContentSet();
            }
        }

        protected virtual void OnContentSet()
        {
        }
    }

    /// <summary>A drop-down picker: shows the picked item; a tap opens the choices (as a spinner in dialog mode), picking one is SetSelection. ItemsSource gives the choices, SelectedItem the picked one (two-way).</summary>
    public class MvxSpinner : TextView
    {
        private object _selectedItem;

        public MvxSpinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Clickable = true;
            Click += (_, _) =>
            {
                var items = ItemsSource?.Cast<object>().ToList() ?? [];
                new AndroidX.AppCompat.App.AlertDialog.Builder(Context)
                    .SetSingleChoiceItems(items.Select(i => i?.ToString()).ToArray(), items.IndexOf(SelectedItem), (_, e) => SetSelection(e.Which)).Show();
            };
        }

        public event EventHandler SelectedItemChanged;

        public IEnumerable ItemsSource { get; set; }

        public object SelectedItem
        {
            get => _selectedItem;
            set { _selectedItem = value; Text = value?.ToString(); }
        }

        public void SetSelection(int position)
        {
            SelectedItem = ItemsSource?.Cast<object>().ElementAtOrDefault(position);
            SelectedItemChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Auto-complete field: ItemsSource fills the suggestions, PartialText is the typed text (to the source only), SelectedObject the picked suggestion (two-way).</summary>
    public class MvxAutoCompleteTextView : AutoCompleteTextView
    {
        private IEnumerable _itemsSource;
        private object _selectedObject;

        public MvxAutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            AfterTextChanged += (_, _) => PartialTextChanged?.Invoke(this, EventArgs.Empty);
            ItemClick += (_, e) =>
            {
                SelectedObject = _itemsSource?.Cast<object>().ElementAtOrDefault(e.Position);
                SelectedObjectChanged?.Invoke(this, EventArgs.Empty);
            };
        }

        public event EventHandler PartialTextChanged;
        public event EventHandler SelectedObjectChanged;

        public IEnumerable ItemsSource
        {
            get => _itemsSource;
            set
            {
                _itemsSource = value;
                Adapter = new ItemsAdapter(value);
            }
        }

        /// <summary>The typed text, reported to the source only (the field's text is the Text binding's).</summary>
        public string PartialText => Text;

        public object SelectedObject
        {
            get => _selectedObject;
            set => _selectedObject = value;
        }

        /// <summary>The suggestions as they are in ItemsSource now, each shown as its text.</summary>
        private sealed class ItemsAdapter : BaseAdapter
        {
            private readonly IEnumerable _items;

            public ItemsAdapter(IEnumerable items) => _items = items;

            private List<object> Items => _items?.Cast<object>().ToList() ?? new List<object>();

            public override int Count => Items.Count;

            public override Java.Lang.Object GetItem(int position) => Items[position]?.ToString();

            public override View GetView(int position, View convertView, ViewGroup parent)
                => new TextView(parent?.Context ?? Application.Context) { Text = Items[position]?.ToString() ?? "" };
        }
    }
}
