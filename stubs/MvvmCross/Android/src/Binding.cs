// Stand-in for MvvmCross binding (not served by NuGet here): binding contexts, the fluent binding API, the Swiss binding text of layouts' MvxBind attributes and the engine (property paths, converters, modes).
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Input;
using Android.Views;
using Microsoft.Extensions.Logging;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Converters;
using MvvmCross.Logging;
using MvvmCross.UI;

namespace MvvmCross.Binding
{
    public enum MvxBindingMode
    {
        Default,
        TwoWay,
        OneWay,
        OneTime,
        OneWayToSource
    }

    /// <summary>One binding as written: target property, source path, converter and its parameter, fallback, mode.</summary>
    public class MvxBindingDescription
    {
        public string TargetName { get; set; }
        public string SourcePath { get; set; } = "";
        public string ConverterName { get; set; }
        public IMvxValueConverter Converter { get; set; }
        public object ConverterParameter { get; set; }
        public object FallbackValue { get; set; }
        public bool HasCommandParameter { get; set; }
        public object CommandParameter { get; set; }
        public MvxBindingMode Mode { get; set; }
    }

    /// <summary>
    /// The Swiss binding text of an MvxBind attribute: entries "Target Source[, Key=Value]*" separated by ';'.
    /// Source: a dotted property path with [index] steps ("Booking.Hunt.Name", "Photos[0]"), "." or nothing for the
    /// data context itself, or Conv(Path[, Param]) (the named converter on that path).
    /// Keys: Converter, ConverterParameter, FallbackValue, CommandParameter, Mode (OneWay, TwoWay, OneTime, OneWayToSource), Path.
    /// Values: 'text' or "text" (backslash escapes), integers (long), decimals (double), true, false, null, or a bare word (text).
    /// </summary>
    public static class MvxSwissBindingParser
    {
        /// <summary>
        /// Only Swiss text and Conv(Path) sources are read here; MvvmCross's default parser also
        /// reads full Tibet expressions.
        /// </summary>
        public static List<MvxBindingDescription> Parse(string text)
        {
            var result = new List<MvxBindingDescription>();
            foreach (var entry in Split(text, ';').Select(e => e.Trim()).Where(e => e.Length > 0))
            {
                var parts = Split(entry, ',');
                var head = parts[0].Trim();
                var space = head.IndexOfAny(new[] { ' ', '\t', '\r', '\n' });
                var description = new MvxBindingDescription { TargetName = space < 0 ? head : head[..space] };
                SetSource(description, space < 0 ? "" : head[(space + 1)..].Trim());
                foreach (var option in parts.Skip(1))
                {
                    var eq = option.IndexOf('=');
                    if (eq < 0)
                        throw new FormatException($"'{option.Trim()}' in binding '{entry}' is not Key=Value");
                    var value = option[(eq + 1)..].Trim();
                    switch (option[..eq].Trim())
                    {
                        case "Converter": description.ConverterName = Literal(value)?.ToString(); break;
                        case "ConverterParameter": description.ConverterParameter = Literal(value); break;
                        case "FallbackValue": description.FallbackValue = Literal(value); break;
                        case "CommandParameter":
                            description.HasCommandParameter = true;
                            description.CommandParameter = Literal(value);
                            break;
                        case "Mode": description.Mode = Enum.Parse<MvxBindingMode>(value, true); break;
                        case "Path": SetSource(description, value); break;
                        default: throw new FormatException($"Unknown binding option '{option.Trim()}' in '{entry}'");
                    }
                }
                result.Add(description);
            }
            return result;
        }

        private static void SetSource(MvxBindingDescription description, string source)
        {
            var open = source.IndexOf('(');
            if (open > 0 && source.EndsWith(')'))
            {
                var args = Split(source[(open + 1)..^1], ',');
                description.ConverterName = source[..open].Trim();
                source = args[0].Trim();
                if (args.Count > 1)
                    description.ConverterParameter = Literal(args[1].Trim());
            }
            description.SourcePath = source == "." ? "" : source;
        }

        /// <summary>Splits at the separator outside quotes, parentheses and brackets.</summary>
        private static List<string> Split(string text, char separator)
        {
            var parts = new List<string>();
            var start = 0;
            var depth = 0;
            char quote = '\0';
            for (var i = 0; i < text.Length; i++)
            {
                var c = text[i];
                if (quote != '\0')
                {
                    if (c == '\\') i++;
                    else if (c == quote) quote = '\0';
                }
                else if (c is '\'' or '"') quote = c;
                else if (c is '(' or '[') depth++;
                else if (c is ')' or ']') depth--;
                else if (c == separator && depth == 0)
                {
                    parts.Add(text[start..i]);
                    start = i + 1;
                }
            }
            parts.Add(text[start..]);
            return parts;
        }

        private static object Literal(string value)
        {
            if (value.Length >= 2 && value[0] is '\'' or '"' && value[^1] == value[0])
            {
                var text = new System.Text.StringBuilder();
                for (var i = 1; i < value.Length - 1; i++)
                    text.Append(value[i] == '\\' && i + 1 < value.Length - 1 ? value[++i] : value[i]);
                return text.ToString();
            }
            switch (value)
            {
                case "null": return null;
                case "true": return true;
                case "false": return false;
            }
            if (long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var integer)) return integer;
            if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var number)) return number;
            return value;
        }
    }

    /// <summary>Value conversion between source and target types, and property lookup shared by source paths and target bindings.</summary>
    public static class MvxBindingHelpers
    {
        private static readonly ConcurrentDictionary<(Type, string), PropertyInfo> Properties = new();
        private static readonly ConcurrentDictionary<string, bool> Warned = new();

        /// <summary>
        /// The value in the given type: null becomes the type's default, instances pass, text and IConvertible
        /// values are converted (bool and MvxVisibility also to ViewStates); anything else passes unchanged.
        /// </summary>
        public static object ConvertTo(object value, Type type)
        {
            var underlying = Nullable.GetUnderlyingType(type);
            if (value == null || (underlying != null && value is string { Length: 0 }))
                return type.IsValueType && underlying == null ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value)) return value;
            var t = underlying ?? type;
            if (t == typeof(string)) return Convert.ToString(value, CultureInfo.CurrentCulture);
            if (t == typeof(ViewStates) && value is bool visible) return visible ? ViewStates.Visible : ViewStates.Gone;
            if (t == typeof(ViewStates) && value is MvxVisibility visibility)
                return visibility switch { MvxVisibility.Visible => ViewStates.Visible, MvxVisibility.Hidden => ViewStates.Invisible, _ => ViewStates.Gone };
            if (t.IsEnum) return value is string name ? Enum.Parse(t, name, true) : Enum.ToObject(t, value);
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(t)) return Convert.ChangeType(value, t, CultureInfo.CurrentCulture);
            return value;
        }

        /// <summary>The public instance property of that name, the most derived one when a property hides another.</summary>
        public static PropertyInfo FindProperty(Type type, string name)
            => Properties.GetOrAdd((type, name), key => key.Item1.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.Name == key.Item2 && p.GetIndexParameters().Length == 0)
                .OrderByDescending(p => Depth(p.DeclaringType)).FirstOrDefault());

        private static int Depth(Type type)
        {
            var depth = 0;
            for (; type != null; type = type.BaseType) depth++;
            return depth;
        }

        /// <summary>Every binding diagnostic as it happens (warnings before their once-only logging, and errors).</summary>
        public static event Action<string> Reported;

        /// <summary>Binding diagnostics (each message once): through the app's logger, else standard error.</summary>
        public static void Warn(string message)
        {
            Reported?.Invoke(message);
            if (!Warned.TryAdd(message, true)) return;
            var log = MvxLogHost.Default;
            if (log != null) log.LogWarning("MvxBind: {Message}", message);
            else Console.Error.WriteLine("MvxBind: " + message);
        }

        public static void Error(Exception e, string message)
        {
            Reported?.Invoke($"{message}: {e.GetBaseException().GetType().Name}: {e.GetBaseException().Message}");
            MvxLogHost.Error(e, "MvxBind: " + message);
        }

        /// <summary>"vm => vm.A.B" (boxing conversions ignored) → "A.B".</summary>
        public static string PathOf(LambdaExpression expression)
        {
            var body = expression.Body;
            while (body is UnaryExpression { NodeType: ExpressionType.Convert or ExpressionType.ConvertChecked } unary)
                body = unary.Operand;
            var names = new List<string>();
            for (; body is MemberExpression member; body = member.Expression)
                names.Insert(0, member.Member.Name);
            if (body is not ParameterExpression)
                throw new ArgumentException($"Binding expression {expression} is not a property path");
            return string.Join(".", names);
        }
    }
}

namespace MvvmCross.Binding.Attributes
{
    /// <summary>The bound property is set to null when its binding is disposed.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class MvxSetToNullAfterBindingAttribute : Attribute
    {
    }
}

namespace MvvmCross.Binding.Bindings
{
    public interface IMvxUpdateableBinding : IDisposable
    {
        object DataContext { get; set; }
    }

    /// <summary>
    /// A dotted source path followed from a root object; it follows the path again, and reports, whenever an
    /// object on it raises PropertyChanged for the next step (CollectionChanged for an [index] step).
    /// </summary>
    public sealed class MvxSourcePath
    {
        private readonly string[] _steps;
        private readonly Action _changed;
        private readonly List<Action> _unsubscribe = new();
        private object _root;

        public MvxSourcePath(string path, Action changed)
        {
            _steps = string.IsNullOrWhiteSpace(path)
                ? Array.Empty<string>()
                : path.Replace("[", ".[").Split('.', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            _changed = changed;
        }

        /// <summary>Type of the path's last property (object for the root or an index step).</summary>
        public Type ValueType { get; private set; } = typeof(object);

        public void Attach(object root)
        {
            _root = root;
            Subscribe();
        }

        private void Subscribe()
        {
            foreach (var unsubscribe in _unsubscribe) unsubscribe();
            _unsubscribe.Clear();
            var current = _root;
            for (var i = 0; i < _steps.Length && current != null; i++)
            {
                var step = _steps[i];
                var name = step.StartsWith('[') ? "Item[]" : step;
                if (current is INotifyPropertyChanged source)
                {
                    PropertyChangedEventHandler handler = (_, e) =>
                    {
                        if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == name) OnChanged();
                    };
                    source.PropertyChanged += handler;
                    _unsubscribe.Add(() => source.PropertyChanged -= handler);
                }
                if (step.StartsWith('[') && current is INotifyCollectionChanged collection)
                {
                    NotifyCollectionChangedEventHandler handler = (_, _) => OnChanged();
                    collection.CollectionChanged += handler;
                    _unsubscribe.Add(() => collection.CollectionChanged -= handler);
                }
                if (!TryStep(current, step, out current, out _)) break;
            }
        }

        private void OnChanged()
        {
            Subscribe();
            _changed();
        }

        /// <summary>False when a step can't be followed (a null object on the way or a missing property).</summary>
        public bool TryGetValue(out object value)
        {
            value = _root;
            ValueType = typeof(object);
            foreach (var step in _steps)
            {
                if (!TryStep(value, step, out value, out var type)) return false;
                ValueType = type;
            }
            return true;
        }

        public bool TrySetValue(object value)
        {
            if (_steps.Length == 0) return false;
            var owner = _root;
            foreach (var step in _steps.Take(_steps.Length - 1))
                if (!TryStep(owner, step, out owner, out _)) return false;
            var property = owner == null ? null : MvxBindingHelpers.FindProperty(owner.GetType(), _steps[^1]);
            if (property?.CanWrite != true) return false;
            property.SetValue(owner, MvxBindingHelpers.ConvertTo(value, property.PropertyType));
            return true;
        }

        private static bool TryStep(object owner, string step, out object value, out Type type)
        {
            value = null;
            type = typeof(object);
            if (owner == null) return false;
            if (step.StartsWith('['))
            {
                var key = step.Trim('[', ']').Trim('\'', '"');
                var isIndex = int.TryParse(key, out var index);
                switch (owner)
                {
                    case IList list when isIndex:
                        if (index < 0 || index >= list.Count) return false;
                        value = list[index];
                        return true;
                    case IDictionary dictionary:
                        if (!dictionary.Contains(key)) return false;
                        value = dictionary[key];
                        return true;
                    case IEnumerable items when isIndex:
                        value = items.Cast<object>().Skip(index).FirstOrDefault();
                        return true;
                    default:
                        return false;
                }
            }
            var property = MvxBindingHelpers.FindProperty(owner.GetType(), step);
            if (property == null)
            {
                MvxBindingHelpers.Warn($"source property {step} not found on {owner.GetType().FullName}");
                return false;
            }
            value = property.GetValue(owner);
            type = property.PropertyType;
            return true;
        }
    }

    /// <summary>
    /// One target property bound to one source path. Source to target (OneWay, TwoWay; OneTime only when the data
    /// context is set) through the converter's Convert; target to source (TwoWay, OneWayToSource) through ConvertBack.
    /// Without a data context the target is left alone; a path that can't be followed gives FallbackValue, else null
    /// (through the converter). Errors are logged, never thrown.
    /// </summary>
    public class MvxFullBinding : IMvxUpdateableBinding
    {
        private readonly MvxBindingDescription _description;
        private readonly IMvxTargetBinding _target;
        private readonly MvxSourcePath _source;
        private readonly MvxBindingMode _mode;
        private object _dataContext;
        private bool _updatingSource;
        private bool _attaching;

        public MvxFullBinding(object target, MvxBindingDescription description)
        {
            _description = description;
            _source = new MvxSourcePath(description.SourcePath, () => UpdateTarget());
            try
            {
                _target = MvxTargetBindingFactoryRegistry.Current.CreateBinding(target, description.TargetName);
            }
            catch (Exception e)
            {
                MvxBindingHelpers.Error(e, $"creating binding {description.TargetName} on {target}");
            }
            if (_target == null) return;
            _mode = description.Mode == MvxBindingMode.Default ? _target.DefaultMode : description.Mode;
            if (_mode is MvxBindingMode.TwoWay or MvxBindingMode.OneWayToSource)
            {
                _target.SubscribeToEvents();
                _target.ValueChanged += OnTargetValueChanged;
            }
        }

        public object DataContext
        {
            get => _dataContext;
            set
            {
                _dataContext = value;
                _attaching = true;
                _source.Attach(value);
                UpdateTarget();
                _attaching = false;
            }
        }

        private IMvxValueConverter Converter
        {
            get
            {
                if (_description.Converter != null || _description.ConverterName == null) return _description.Converter;
                var converter = Mvx.IoCProvider != null && Mvx.IoCProvider.TryResolve(out IMvxValueConverterLookup lookup)
                    ? lookup.Find(_description.ConverterName)
                    : null;
                if (converter == null) MvxBindingHelpers.Warn($"converter {_description.ConverterName} not registered");
                return converter;
            }
        }

        private void UpdateTarget()
        {
            if (_target == null || _dataContext == null || _updatingSource || _mode == MvxBindingMode.OneWayToSource) return;
            if (_mode == MvxBindingMode.OneTime && !_attaching) return;
            try
            {
                object value;
                if (!_source.TryGetValue(out value) && _description.FallbackValue != null)
                    value = _description.FallbackValue;
                else if (Converter is IMvxValueConverter converter)
                    value = converter.Convert(value, _target.TargetValueType, _description.ConverterParameter, CultureInfo.CurrentUICulture);
                if (_description.HasCommandParameter && value is ICommand command)
                    value = new MvxParameterCommand(command, _description.CommandParameter);
                _target.SetValue(value);
            }
            catch (Exception e)
            {
                MvxBindingHelpers.Error(e, $"updating {_description.TargetName} from {_description.SourcePath}");
            }
        }

        private void OnTargetValueChanged(object sender, MvxTargetChangedEventArgs e)
        {
            if (_dataContext == null) return;
            try
            {
                _updatingSource = true;
                var value = e.Value;
                if (Converter is IMvxValueConverter converter)
                {
                    _source.TryGetValue(out _);
                    value = converter.ConvertBack(value, _source.ValueType, _description.ConverterParameter, CultureInfo.CurrentUICulture);
                }
                if (!_source.TrySetValue(value))
                    MvxBindingHelpers.Warn($"can't set source {_description.SourcePath} on {_dataContext.GetType().FullName}");
            }
            catch (Exception e2)
            {
                MvxBindingHelpers.Error(e2, $"updating {_description.SourcePath} from {_description.TargetName}");
            }
            finally
            {
                _updatingSource = false;
            }
        }

        public void Dispose()
        {
            _source.Attach(null);
            if (_target == null) return;
            _target.ValueChanged -= OnTargetValueChanged;
            _target.Dispose();
        }

        /// <summary>A command that runs its inner command with the binding's CommandParameter.</summary>
        private sealed class MvxParameterCommand : ICommand
        {
            private readonly ICommand _inner;
            private readonly object _parameter;

            public MvxParameterCommand(ICommand inner, object parameter)
            {
                _inner = inner;
                _parameter = parameter;
            }

            public event EventHandler CanExecuteChanged
            {
                add => _inner.CanExecuteChanged += value;
                remove => _inner.CanExecuteChanged -= value;
            }

            public bool CanExecute(object parameter) => _inner.CanExecute(_parameter);
            public void Execute(object parameter) => _inner.Execute(_parameter);
        }
    }
}

namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxBindingContext
    {
        object DataContext { get; set; }
        event EventHandler DataContextChanged;
        /// <summary>Runs the action once there is a data context (now, if there is one).</summary>
        void DelayBind(Action action);
        void RegisterBinding(object target, IMvxUpdateableBinding binding);
        void ClearAllBindings();
    }

    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; set; }
    }

    /// <summary>An owner whose data context is a TViewModel (MvxActivity&lt;T&gt;, MvxFragment&lt;T&gt;...): its CreateBinding chains take lambdas on TViewModel.</summary>
    public interface IMvxBindingContextOwner<TViewModel> : IMvxBindingContextOwner
    {
    }

    /// <summary>Holds a data context and the bindings on it; setting the data context re-sources every binding, then runs the delayed bind actions.</summary>
    public class MvxBindingContext : IMvxBindingContext
    {
        private readonly List<IMvxUpdateableBinding> _bindings = new();
        private readonly List<Action> _delayed = new();
        private object _dataContext;

        public MvxBindingContext(object dataContext = null) => _dataContext = dataContext;

        public event EventHandler DataContextChanged;

        public object DataContext
        {
            get => _dataContext;
            set
            {
                if (ReferenceEquals(_dataContext, value)) return;
                _dataContext = value;
                foreach (var binding in _bindings.ToList()) binding.DataContext = value;
                if (value != null) RunDelayed();
                DataContextChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public void DelayBind(Action action)
        {
            _delayed.Add(action);
            if (_dataContext != null) RunDelayed();
        }

        private void RunDelayed()
        {
            var actions = _delayed.ToList();
            _delayed.Clear();
            foreach (var action in actions) action();
        }

        public void RegisterBinding(object target, IMvxUpdateableBinding binding)
        {
            _bindings.Add(binding);
            binding.DataContext = _dataContext;
        }

        public void ClearAllBindings()
        {
            var bindings = _bindings.ToList();
            _bindings.Clear();
            foreach (var binding in bindings) binding.Dispose();
        }
    }

    /// <summary>Fluent binding: For(target property), To(source path), mode and converter, then Apply (registers it with the owner's binding context).</summary>
    public class MvxFluentBindingDescription<TTarget, TSource> where TTarget : class
    {
        private readonly IMvxBindingContextOwner _owner;
        private readonly TTarget _target;
        private readonly MvxBindingDescription _description = new();
        private bool _applied;

        public MvxFluentBindingDescription(IMvxBindingContextOwner owner, TTarget target)
        {
            _owner = owner;
            _target = target;
        }

        public MvxFluentBindingDescription<TTarget, TSource> For(string targetName)
        {
            _description.TargetName = targetName;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> For(Expression<Func<TTarget, object>> targetProperty)
            => For(MvxBindingHelpers.PathOf(targetProperty));

        public MvxFluentBindingDescription<TTarget, TSource> To(string sourcePath)
        {
            _description.SourcePath = sourcePath ?? "";
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourceProperty)
            => To(MvxBindingHelpers.PathOf(sourceProperty));

        public MvxFluentBindingDescription<TTarget, TSource> To<TOtherSource>(Expression<Func<TOtherSource, object>> sourceProperty)
            => To(MvxBindingHelpers.PathOf(sourceProperty));

        public MvxFluentBindingDescription<TTarget, TSource> Mode(MvxBindingMode mode)
        {
            _description.Mode = mode;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> OneWay() => Mode(MvxBindingMode.OneWay);
        public MvxFluentBindingDescription<TTarget, TSource> TwoWay() => Mode(MvxBindingMode.TwoWay);
        public MvxFluentBindingDescription<TTarget, TSource> OneTime() => Mode(MvxBindingMode.OneTime);

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(string converterName, object converterParameter = null)
        {
            _description.ConverterName = converterName;
            _description.ConverterParameter = converterParameter;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(IMvxValueConverter converter, object converterParameter = null)
        {
            _description.Converter = converter;
            _description.ConverterParameter = converterParameter;
            return this;
        }

        public void Apply()
        {
            if (_applied) return;
            _applied = true;
            // Unlike MvvmCross, which falls back to the view's default binding property when For
            // is left out, this stub throws.
            if (_description.TargetName == null)
                throw new InvalidOperationException($"Binding on {_target} has no target property (For)");
            _owner.BindingContext.RegisterBinding(_target, new MvxFullBinding(_target, _description));
        }
    }

    /// <summary>Bindings described with Bind(target)... and applied together by Apply.</summary>
    public class MvxFluentBindingDescriptionSet<TOwner, TSource> : IDisposable where TOwner : class, IMvxBindingContextOwner
    {
        private readonly TOwner _owner;
        private readonly List<Action> _pending = new();

        public MvxFluentBindingDescriptionSet(TOwner owner) => _owner = owner;

        public MvxFluentBindingDescription<TChild, TSource> Bind<TChild>(TChild target) where TChild : class
        {
            var description = new MvxFluentBindingDescription<TChild, TSource>(_owner, target);
            _pending.Add(description.Apply);
            return description;
        }

        public void Apply()
        {
            var pending = _pending.ToList();
            _pending.Clear();
            foreach (var apply in pending) apply();
        }

        public void Dispose()
        {
        }
    }

    public static class MvxBindingContextOwnerExtensions
    {
        public static MvxFluentBindingDescription<TTarget, object> CreateBinding<TTarget>(this IMvxBindingContextOwner owner, TTarget target)
            where TTarget : class
            => new(owner, target);

        public static MvxFluentBindingDescription<TTarget, TSource> CreateBinding<TTarget, TSource>(this IMvxBindingContextOwner<TSource> owner, TTarget target)
            where TTarget : class
            => new(owner, target);

        public static MvxFluentBindingDescriptionSet<TOwner, TSource> CreateBindingSet<TOwner, TSource>(this TOwner owner)
            where TOwner : class, IMvxBindingContextOwner
            => new(owner);

        public static void CreateBindingContext(this IMvxBindingContextOwner owner) => owner.BindingContext = new MvxBindingContext();

        public static void DelayBind(this IMvxBindingContextOwner owner, Action action) => owner.BindingContext.DelayBind(action);
    }
}
