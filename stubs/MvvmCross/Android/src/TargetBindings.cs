// Stand-in for MvvmCross target bindings (not served by NuGet here): the target binding bases the app's binders derive from, the registry of named bindings, the Android built-ins and weak event subscription.
using System.Reflection;
using System.Windows.Input;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platforms.Android.Binding.Target;
using ICharSequence = Java.Lang.ICharSequence;

namespace MvvmCross.Binding.Bindings.Target
{
    public class MvxTargetChangedEventArgs : EventArgs
    {
        public MvxTargetChangedEventArgs(object value) => Value = value;
        public object Value { get; }
    }

    public interface IMvxTargetBinding : IDisposable
    {
        Type TargetValueType { get; }
        MvxBindingMode DefaultMode { get; }
        void SetValue(object value);
        /// <summary>Starts listening to the target (only for bindings that carry changes back to the source).</summary>
        void SubscribeToEvents();
        event EventHandler<MvxTargetChangedEventArgs> ValueChanged;
    }

    public abstract class MvxTargetBinding : IMvxTargetBinding
    {
        protected MvxTargetBinding(object target) => Target = target;

        /// <summary>
        /// This stub holds the target with a strong reference. MvvmCross keeps it through a
        /// WeakReference, so there Target can become null once the view has been collected. The
        /// null check in MvxConvertingTargetBinding.SetValue guards against that case.
        /// </summary>
        protected object Target { get; }

        public abstract Type TargetValueType { get; }

        public virtual MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public event EventHandler<MvxTargetChangedEventArgs> ValueChanged;

        public abstract void SetValue(object value);

        public virtual void SubscribeToEvents()
        {
        }

        protected virtual void FireValueChanged(object newValue) => ValueChanged?.Invoke(this, new MvxTargetChangedEventArgs(newValue));

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool isDisposing)
        {
        }
    }

    /// <summary>
    /// SetValue converts the value to TargetValueType where it can (null stays null, a value that does not convert
    /// passes unchanged) and calls SetValueImpl; changes the target fires while being set are not reported back.
    /// </summary>
    public abstract class MvxConvertingTargetBinding : MvxTargetBinding
    {
        private bool _isUpdatingTarget;

        protected MvxConvertingTargetBinding(object target) : base(target)
        {
        }

        public override void SetValue(object value)
        {
            var target = Target;
            if (target == null) return;
            _isUpdatingTarget = true;
            try
            {
                SetValueImpl(target, MakeSafeValue(value));
            }
            finally
            {
                _isUpdatingTarget = false;
            }
        }

        protected abstract void SetValueImpl(object target, object value);

        protected virtual object MakeSafeValue(object value)
        {
            if (value == null) return null;
            try
            {
                return MvxBindingHelpers.ConvertTo(value, TargetValueType);
            }
            catch (Exception)
            {
                return value;
            }
        }

        protected override void FireValueChanged(object newValue)
        {
            if (!_isUpdatingTarget) base.FireValueChanged(newValue);
        }
    }

    /// <summary>A public property of the target; two-way by default when the target has a "&lt;Property&gt;Changed" event (to the source only when it has no setter).</summary>
    public class MvxPropertyInfoTargetBinding : MvxConvertingTargetBinding
    {
        private readonly PropertyInfo _property;
        private readonly EventInfo _changed;
        private Delegate _handler;

        public MvxPropertyInfoTargetBinding(object target, PropertyInfo property) : base(target)
        {
            _property = property;
            _changed = target.GetType().GetEvent(property.Name + "Changed");
        }

        public override Type TargetValueType => _property.PropertyType;

        public override MvxBindingMode DefaultMode => _changed == null ? MvxBindingMode.OneWay : _property.CanWrite ? MvxBindingMode.TwoWay : MvxBindingMode.OneWayToSource;

        protected override void SetValueImpl(object target, object value)
            => _property.SetValue(target, MvxBindingHelpers.ConvertTo(value, _property.PropertyType));

        public override void SubscribeToEvents()
        {
            if (_changed == null || _handler != null) return;
            _handler = Delegate.CreateDelegate(_changed.EventHandlerType, this, typeof(MvxPropertyInfoTargetBinding).GetMethod(nameof(OnChanged), BindingFlags.NonPublic | BindingFlags.Instance));
            _changed.AddEventHandler(Target, _handler);
        }

        private void OnChanged(object sender, EventArgs e) => FireValueChanged(_property.GetValue(Target));

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                if (_handler != null) _changed.RemoveEventHandler(Target, _handler);
                _handler = null;
                if (_property.IsDefined(typeof(Attributes.MvxSetToNullAfterBindingAttribute)) && _property.CanWrite && !_property.PropertyType.IsValueType)
                    _property.SetValue(Target, null);
            }
            base.Dispose(isDisposing);
        }
    }

    /// <summary>
    /// An event of the target bound to a command: raising the event executes the command if it can execute.
    /// With an enabled setter (Click on a view) the target is enabled only while the command can execute.
    /// </summary>
    public class MvxEventNameTargetBinding : MvxTargetBinding
    {
        private readonly EventInfo _event;
        private readonly Delegate _handler;
        private readonly Action<bool> _setEnabled;
        private ICommand _command;

        public MvxEventNameTargetBinding(object target, string eventName, Action<bool> setEnabled = null) : base(target)
        {
            _event = target.GetType().GetEvent(eventName) ?? throw new ArgumentException($"{target.GetType().FullName} has no event {eventName}");
            _setEnabled = setEnabled;
            _handler = Delegate.CreateDelegate(_event.EventHandlerType, this, typeof(MvxEventNameTargetBinding).GetMethod(nameof(OnEvent), BindingFlags.NonPublic | BindingFlags.Instance));
            _event.AddEventHandler(target, _handler);
        }

        public override Type TargetValueType => typeof(ICommand);

        public override void SetValue(object value)
        {
            if (_command != null) _command.CanExecuteChanged -= OnCanExecuteChanged;
            _command = value as ICommand;
            if (_command != null && _setEnabled != null) _command.CanExecuteChanged += OnCanExecuteChanged;
            OnCanExecuteChanged(this, EventArgs.Empty);
        }

        private void OnCanExecuteChanged(object sender, EventArgs e) => _setEnabled?.Invoke(_command?.CanExecute(null) == true);

        private void OnEvent(object sender, EventArgs e)
        {
            if (_command?.CanExecute(null) == true) _command.Execute(null);
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                _event.RemoveEventHandler(Target, _handler);
                if (_command != null) _command.CanExecuteChanged -= OnCanExecuteChanged;
            }
            base.Dispose(isDisposing);
        }
    }
}

namespace MvvmCross.Binding.Bindings.Target.Construction
{
    public interface IMvxTargetBindingFactoryRegistry
    {
        void RegisterFactory(Type targetType, string targetName, Func<object, IMvxTargetBinding> factory);
        /// <summary>The binding for that target property: a registered factory, else the target's property, else its event (bound to a command); null when none.</summary>
        IMvxTargetBinding CreateBinding(object target, string targetName);
    }

    public class MvxTargetBindingFactoryRegistry : IMvxTargetBindingFactoryRegistry
    {
        private static IMvxTargetBindingFactoryRegistry _fallback;
        private readonly List<(Type Type, string Name, Func<object, IMvxTargetBinding> Factory)> _factories = new();

        /// <summary>The registry in the container, or (before setup) one with the Android built-ins.</summary>
        public static IMvxTargetBindingFactoryRegistry Current
            => Mvx.IoCProvider != null && Mvx.IoCProvider.TryResolve(out IMvxTargetBindingFactoryRegistry registry)
                ? registry
                : _fallback ??= MvvmCross.Platforms.Android.Binding.MvxAndroidTargetBindings.Register(new MvxTargetBindingFactoryRegistry());

        public void RegisterFactory(Type targetType, string targetName, Func<object, IMvxTargetBinding> factory)
        {
            lock (_factories)
            {
                _factories.RemoveAll(f => f.Type == targetType && f.Name == targetName);
                _factories.Add((targetType, targetName, factory));
            }
        }

        public IMvxTargetBinding CreateBinding(object target, string targetName)
        {
            if (target == null) return null;
            List<(Type Type, string Name, Func<object, IMvxTargetBinding> Factory)> matches;
            lock (_factories) matches = _factories.Where(f => f.Name == targetName && f.Type.IsInstanceOfType(target)).ToList();
            var best = matches.FirstOrDefault(m => !matches.Any(o => o.Type != m.Type && m.Type.IsAssignableFrom(o.Type)));
            if (best.Factory != null) return best.Factory(target);
            if (MvxBindingHelpers.FindProperty(target.GetType(), targetName) is PropertyInfo property)
                return new MvxPropertyInfoTargetBinding(target, property);
            if (target.GetType().GetEvent(targetName) != null)
                return new MvxEventNameTargetBinding(target, targetName);
            MvxBindingHelpers.Warn($"target property {targetName} not found on {target.GetType().FullName}");
            return null;
        }
    }

    public static class MvxTargetBindingFactoryRegistryExtensions
    {
        public static void RegisterCustomBindingFactory<TTarget>(this IMvxTargetBindingFactoryRegistry registry, string customName, Func<TTarget, IMvxTargetBinding> creator)
            where TTarget : class
            => registry.RegisterFactory(typeof(TTarget), customName, target => creator((TTarget)target));
    }
}

namespace MvvmCross.Platforms.Android.Binding
{
    /// <summary>The built-in Android target bindings; app registrations of the same name and type replace them.</summary>
    public static class MvxAndroidTargetBindings
    {
        /// <summary>
        /// This stub registers only these five bindings. MvvmCross's Android setup registers many
        /// more built-ins, such as LongClick. Here every other name falls through to the property
        /// or event lookup in CreateBinding.
        /// </summary>
        public static IMvxTargetBindingFactoryRegistry Register(IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterCustomBindingFactory<TextView>("Text", view => new MvxTextViewTextTargetBinding(view));
            registry.RegisterCustomBindingFactory<CompoundButton>("Checked", view => new MvxCompoundButtonCheckedTargetBinding(view));
            registry.RegisterCustomBindingFactory<View>("Visible", view => new MvxViewVisibleTargetBinding(view, false));
            registry.RegisterCustomBindingFactory<View>("Hidden", view => new MvxViewVisibleTargetBinding(view, true));
            registry.RegisterCustomBindingFactory<View>("Click", view => new MvxEventNameTargetBinding(view, nameof(View.Click), enabled => view.Enabled = enabled));
            return registry;
        }
    }
}

namespace MvvmCross.Platforms.Android.Binding.Target
{
    public abstract class MvxAndroidTargetBinding : MvxConvertingTargetBinding
    {
        protected MvxAndroidTargetBinding(object target) : base(target)
        {
        }
    }

    /// <summary>Text of a TextView (text or a formatted ICharSequence); two-way on an EditText.</summary>
    public class MvxTextViewTextTargetBinding : MvxAndroidTargetBinding
    {
        public MvxTextViewTextTargetBinding(TextView target) : base(target)
        {
        }

        private TextView View => (TextView)Target;

        public override Type TargetValueType => typeof(string);

        public override MvxBindingMode DefaultMode => Target is EditText ? MvxBindingMode.TwoWay : MvxBindingMode.OneWay;

        protected override object MakeSafeValue(object value) => value is ICharSequence ? value : base.MakeSafeValue(value);

        protected override void SetValueImpl(object target, object value)
        {
            if (value is ICharSequence formatted) View.TextFormatted = formatted;
            else View.Text = value as string ?? "";
        }

        public override void SubscribeToEvents() => View.AfterTextChanged += OnAfterTextChanged;

        private void OnAfterTextChanged(object sender, EventArgs e) => FireValueChanged(View.Text);

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing) View.AfterTextChanged -= OnAfterTextChanged;
            base.Dispose(isDisposing);
        }
    }

    public class MvxCompoundButtonCheckedTargetBinding : MvxAndroidTargetBinding
    {
        public MvxCompoundButtonCheckedTargetBinding(CompoundButton target) : base(target)
        {
        }

        private CompoundButton Button => (CompoundButton)Target;

        public override Type TargetValueType => typeof(bool);

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        protected override void SetValueImpl(object target, object value) => Button.Checked = value is true;

        public override void SubscribeToEvents() => Button.CheckedChange += OnCheckedChange;

        private void OnCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e) => FireValueChanged(e.IsChecked);

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing) Button.CheckedChange -= OnCheckedChange;
            base.Dispose(isDisposing);
        }
    }

    /// <summary>"Visible": true shows the view, false makes it Gone; "Hidden" the other way round.</summary>
    public class MvxViewVisibleTargetBinding : MvxAndroidTargetBinding
    {
        private readonly bool _hidden;

        public MvxViewVisibleTargetBinding(View target, bool hidden) : base(target) => _hidden = hidden;

        public override Type TargetValueType => typeof(bool);

        protected override void SetValueImpl(object target, object value)
            => ((View)target).Visibility = (value is true) != _hidden ? ViewStates.Visible : ViewStates.Gone;
    }

    /// <summary>Query text of a SearchView, two-way (other views are left alone).</summary>
    public class MvxAppCompatSearchViewQueryTextTargetBinding : MvxAndroidTargetBinding
    {
        public MvxAppCompatSearchViewQueryTextTargetBinding(object target) : base(target)
        {
        }

        private SearchView SearchView => Target as SearchView;

        public override Type TargetValueType => typeof(string);

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        protected override void SetValueImpl(object target, object value) => SearchView?.SetQuery(value as string ?? "", false);

        public override void SubscribeToEvents()
        {
            if (SearchView != null) SearchView.QueryTextChange += OnQueryTextChange;
        }

        private void OnQueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e) => FireValueChanged(e.NewText);

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && SearchView != null) SearchView.QueryTextChange -= OnQueryTextChange;
            base.Dispose(isDisposing);
        }
    }
}

namespace MvvmCross.Platforms.Android.WeakSubscription
{
    /// <summary>
    /// Subscribes a handler to the named event of a view; disposing the result unsubscribes it. (The handler is
    /// held until then, not weakly: bindings dispose their subscriptions when they are cleared.)
    /// </summary>
    public static class MvxAndroidWeakSubscriptionExtensions
    {
        public static IDisposable WeakSubscribe<TSource, TEventArgs>(this TSource source, string eventName, EventHandler<TEventArgs> handler)
            where TSource : class
            => Subscribe(source, eventName, handler);

        public static IDisposable WeakSubscribe<TSource>(this TSource source, string eventName, EventHandler handler)
            where TSource : class
            => Subscribe(source, eventName, handler);

        private static IDisposable Subscribe(object source, string eventName, Delegate handler)
        {
            var info = source.GetType().GetEvent(eventName) ?? throw new ArgumentException($"{source.GetType().FullName} has no event {eventName}");
            var typed = info.EventHandlerType == handler.GetType() ? handler : Delegate.CreateDelegate(info.EventHandlerType, handler.Target, handler.Method);
            info.AddEventHandler(source, typed);
            return new Subscription(() => info.RemoveEventHandler(source, typed));
        }

        private sealed class Subscription : IDisposable
        {
            private Action _remove;

            public Subscription(Action remove) => _remove = remove;

            public void Dispose()
            {
                _remove?.Invoke();
                _remove = null;
            }
        }
    }
}
