// Stand-in for MvvmCross (not served by NuGet here): IoC container with constructor injection, lazy singletons and the CreatableTypes() convention scan.
using System.Reflection;
using MvvmCross.Exceptions;
using MvvmCross.IoC;

namespace MvvmCross
{
    public static class Mvx
    {
        /// <summary>The app-wide container; MvxSetup.InitializePrimary creates it (settable so a host can start afresh).</summary>
        public static IMvxIoCProvider IoCProvider { get; set; }
    }
}

namespace MvvmCross.Exceptions
{
    public class MvxException : Exception
    {
        public MvxException(string message) : base(message) { }
        public MvxException(string message, Exception inner) : base(message, inner) { }
    }
}

namespace MvvmCross.IoC
{
    public interface IMvxIoCProvider
    {
        bool CanResolve<T>() where T : class;
        bool CanResolve(Type type);
        T Resolve<T>() where T : class;
        object Resolve(Type type);
        bool TryResolve<T>(out T resolved) where T : class;
        bool TryResolve(Type type, out object resolved);
        T IoCConstruct<T>() where T : class;
        object IoCConstruct(Type type);
        void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class;
        void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class;
        void RegisterSingleton(Type tInterface, object theObject);
        void RegisterSingleton(Type tInterface, Func<object> theConstructor);
        void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom;
        void RegisterType<TInterface>(Func<TInterface> constructor) where TInterface : class;
        void RegisterType(Type tFrom, Type tTo);
        void LazyConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface;
    }

    public class MvxIoCProvider : IMvxIoCProvider
    {
        private sealed class Entry
        {
            public Func<object> Create;
            public bool Singleton;
            public bool Created;
            public object Instance;
            public Type OpenTarget;
        }

        private readonly Dictionary<Type, Entry> _entries = new();
        [ThreadStatic] private static HashSet<Type> _constructing;

        public bool CanResolve<T>() where T : class => CanResolve(typeof(T));

        public bool CanResolve(Type type)
        {
            lock (_entries) return _entries.ContainsKey(type) || (type.IsConstructedGenericType && Open(type) != null);
        }

        /// <summary>For IFoo&lt;T&gt; registered open (RegisterType(typeof(IFoo&lt;&gt;), typeof(Foo&lt;&gt;))): Foo&lt;T&gt;.</summary>
        private Type Open(Type type)
        {
            lock (_entries)
                return _entries.TryGetValue(type.GetGenericTypeDefinition(), out var entry) && entry.OpenTarget != null
                    ? entry.OpenTarget.MakeGenericType(type.GetGenericArguments())
                    : null;
        }

        public T Resolve<T>() where T : class => (T)Resolve(typeof(T));

        public object Resolve(Type type)
        {
            if (!TryResolve(type, out var resolved))
                throw new MvxException($"Failed to resolve type {type.FullName}");
            return resolved;
        }

        public bool TryResolve<T>(out T resolved) where T : class
        {
            var ok = TryResolve(typeof(T), out var obj);
            resolved = obj as T;
            return ok;
        }

        public bool TryResolve(Type type, out object resolved)
        {
            Entry entry;
            lock (_entries) _entries.TryGetValue(type, out entry);
            if (entry == null && type.IsConstructedGenericType && Open(type) is Type target)
            {
                resolved = IoCConstruct(target);
                return true;
            }
            if (entry == null)
            {
                resolved = null;
                return false;
            }
            if (!entry.Singleton)
            {
                resolved = entry.Create();
                return true;
            }
            lock (entry)
            {
                if (!entry.Created)
                {
                    entry.Instance = entry.Create();
                    entry.Created = true;
                }
                resolved = entry.Instance;
                return true;
            }
        }

        public T IoCConstruct<T>() where T : class => (T)IoCConstruct(typeof(T));

        /// <summary>Constructs the type with the public constructor taking the most parameters that can all be resolved (or have defaults).</summary>
        public object IoCConstruct(Type type)
        {
            _constructing ??= new HashSet<Type>();
            if (!_constructing.Add(type))
                throw new MvxException($"Circular dependency while constructing {type.FullName}");
            try
            {
                string missing = null;
                foreach (var ctor in type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
                {
                    var parameters = ctor.GetParameters();
                    var args = new object[parameters.Length];
                    var ok = true;
                    for (var i = 0; i < parameters.Length && ok; i++)
                    {
                        if (TryResolve(parameters[i].ParameterType, out var value))
                            args[i] = value;
                        else if (parameters[i].HasDefaultValue)
                            args[i] = parameters[i].DefaultValue;
                        else
                        {
                            ok = false;
                            missing = $"{parameters[i].ParameterType.FullName} ({parameters[i].Name})";
                        }
                    }
                    if (!ok) continue;
                    try
                    {
                        return ctor.Invoke(args);
                    }
                    catch (TargetInvocationException e) when (e.InnerException != null)
                    {
                        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                }
                throw new MvxException($"Failed to construct {type.FullName}: no public constructor with resolvable parameters" + (missing != null ? $", missing {missing}" : ""));
            }
            finally
            {
                _constructing.Remove(type);
            }
        }

        public void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class => RegisterSingleton(typeof(TInterface), (object)theObject);

        public void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class => RegisterSingleton(typeof(TInterface), () => (object)theConstructor());

        public void RegisterSingleton(Type tInterface, object theObject) => Set(tInterface, new Entry { Singleton = true, Created = true, Instance = theObject });

        public void RegisterSingleton(Type tInterface, Func<object> theConstructor) => Set(tInterface, new Entry { Singleton = true, Create = theConstructor });

        public void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom => RegisterType(typeof(TFrom), typeof(TTo));

        public void RegisterType<TInterface>(Func<TInterface> constructor) where TInterface : class => Set(typeof(TInterface), new Entry { Create = constructor });

        public void RegisterType(Type tFrom, Type tTo) => Set(tFrom, new Entry { Create = () => IoCConstruct(tTo), OpenTarget = tTo.IsGenericTypeDefinition ? tTo : null });

        public void LazyConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface
            => RegisterSingleton(typeof(TInterface), () => IoCConstruct(typeof(TType)));

        private void Set(Type type, Entry entry)
        {
            lock (_entries) _entries[type] = entry;
        }
    }

    public class ServiceTypeAndImplementationTypePair
    {
        public ServiceTypeAndImplementationTypePair(List<Type> serviceTypes, Type implementationType)
        {
            ServiceTypes = serviceTypes;
            ImplementationType = implementationType;
        }

        public List<Type> ServiceTypes { get; }
        public Type ImplementationType { get; }
    }

    /// <summary>The fluent registration chain: CreatableTypes().EndingWith("Service").AsInterfaces().RegisterAsLazySingleton().</summary>
    public static class MvxTypeExtensions
    {
        public static IEnumerable<Type> CreatableTypes(this Assembly assembly)
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types.Where(t => t != null).ToArray();
            }
            return types.Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters && t.GetConstructors().Length > 0);
        }

        public static IEnumerable<Type> EndingWith(this IEnumerable<Type> types, string postfix)
            => types.Where(t => t.Name.EndsWith(postfix, StringComparison.Ordinal));

        public static IEnumerable<ServiceTypeAndImplementationTypePair> AsInterfaces(this IEnumerable<Type> types)
            => types.Select(t => new ServiceTypeAndImplementationTypePair(t.GetInterfaces().ToList(), t));

        /// <summary>One instance per implementation type, created on first resolve of any of its interfaces.</summary>
        public static void RegisterAsLazySingleton(this IEnumerable<ServiceTypeAndImplementationTypePair> pairs)
        {
            foreach (var pair in pairs)
            {
                if (pair.ServiceTypes.Count == 0) continue;
                var implementation = pair.ImplementationType;
                object instance = null;
                var gate = new object();
                foreach (var serviceType in pair.ServiceTypes)
                    Mvx.IoCProvider.RegisterSingleton(serviceType, () =>
                    {
                        lock (gate) return instance ??= Mvx.IoCProvider.IoCConstruct(implementation);
                    });
            }
        }
    }
}
