// Stand-in for MvvmCross (not served by NuGet here): main-thread dispatcher, lifetime events, logging host, value converters and their registry.
using System.Collections;
using System.Globalization;
using Microsoft.Extensions.Logging;
using MvvmCross.Base;
using MvvmCross.Converters;
using MvvmCross.UI;

namespace MvvmCross.Base
{
    public interface IMvxMainThreadAsyncDispatcher
    {
        Task ExecuteOnMainThreadAsync(Action action, bool maskExceptions = true);
        Task ExecuteOnMainThreadAsync(Func<Task> action, bool maskExceptions = true);
    }

    /// <summary>
    /// Default dispatcher: runs the action inline on the calling thread. A platform registers its own
    /// IMvxMainThreadAsyncDispatcher in the container (MvxSetup.CreateMainThreadDispatcher); Current picks it up.
    /// </summary>
    public class MvxMainThreadAsyncDispatcher : IMvxMainThreadAsyncDispatcher
    {
        public static readonly IMvxMainThreadAsyncDispatcher Inline = new MvxMainThreadAsyncDispatcher();

        public static IMvxMainThreadAsyncDispatcher Current
            => Mvx.IoCProvider != null && Mvx.IoCProvider.TryResolve(out IMvxMainThreadAsyncDispatcher d) ? d : Inline;

        public Task ExecuteOnMainThreadAsync(Action action, bool maskExceptions = true)
            => ExecuteOnMainThreadAsync(() => { action(); return Task.CompletedTask; }, maskExceptions);

        public async Task ExecuteOnMainThreadAsync(Func<Task> action, bool maskExceptions = true)
        {
            try
            {
                // The action runs here on the caller's thread, so for a synchronous action the
                // returned task is already complete. MvvmCross's platform dispatchers instead
                // queue the action to the UI thread when they are called from another thread.
                await action();
            }
            catch (Exception e) when (maskExceptions)
            {
                MvvmCross.Logging.MvxLogHost.Error(e, "Exception masked on the main thread");
            }
        }
    }

    public class MvxValueEventArgs<T> : EventArgs
    {
        public MvxValueEventArgs(T value) => Value = value;
        public T Value { get; }
    }
}

namespace MvvmCross.Logging
{
    public static class MvxLogHost
    {
        /// <summary>Logger from the container's ILoggerFactory, or null before setup.</summary>
        public static ILogger Default
            => Mvx.IoCProvider != null && Mvx.IoCProvider.TryResolve(out ILoggerFactory f) ? f.CreateLogger("MvvmCross") : null;

        /// <summary>Logs through Default, or to standard error when no logger is set up.</summary>
        public static void Error(Exception e, string message)
        {
            var log = Default;
            if (log != null) log.LogError(e, message);
            else Console.Error.WriteLine($"{message}: {e}");
        }
    }
}

namespace MvvmCross.Core
{
    public enum MvxLifetimeEvent
    {
        Launching,
        ActivatedFromMemory,
        ActivatedFromDisk,
        Deactivated,
        Closing
    }

    public class MvxLifetimeEventArgs : EventArgs
    {
        public MvxLifetimeEventArgs(MvxLifetimeEvent lifetimeEvent) => LifetimeEvent = lifetimeEvent;
        public MvxLifetimeEvent LifetimeEvent { get; }
    }

    public interface IMvxLifetime
    {
        event EventHandler<MvxLifetimeEventArgs> LifetimeChanged;
    }

    /// <summary>Default lifetime monitor registered by MvxSetup; a platform calls FireLifetimeChanged.</summary>
    public class MvxLifetimeMonitor : IMvxLifetime
    {
        public event EventHandler<MvxLifetimeEventArgs> LifetimeChanged;

        public void FireLifetimeChanged(MvxLifetimeEvent which) => LifetimeChanged?.Invoke(this, new MvxLifetimeEventArgs(which));
    }
}

namespace MvvmCross.Converters
{
    public interface IMvxValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public abstract class MvxValueConverter : IMvxValueConverter
    {
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }

    /// <summary>Typed converter: a value of another type (or null) reaches the typed overload as default(T).</summary>
    public abstract class MvxValueConverter<TFrom, TTo> : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => Convert(value is TFrom from ? from : default, targetType, parameter, culture);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => ConvertBack(value is TTo to ? to : default, targetType, parameter, culture);

        protected virtual TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
        protected virtual TFrom ConvertBack(TTo value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }

    public interface IMvxValueConverterRegistry
    {
        void AddOrOverwrite(string converterName, IMvxValueConverter converter);
    }

    public interface IMvxValueConverterLookup
    {
        IMvxValueConverter Find(string converterName);
    }

    public class MvxValueConverterRegistry : IMvxValueConverterRegistry, IMvxValueConverterLookup
    {
        private readonly Dictionary<string, IMvxValueConverter> _converters = new();

        public void AddOrOverwrite(string converterName, IMvxValueConverter converter)
        {
            lock (_converters) _converters[converterName] = converter;
        }

        public IMvxValueConverter Find(string converterName)
        {
            lock (_converters) return converterName != null && _converters.TryGetValue(converterName, out var c) ? c : null;
        }
    }
}

namespace MvvmCross.UI
{
    public enum MvxVisibility
    {
        Visible,
        Collapsed,
        Hidden
    }
}

namespace MvvmCross.Plugin.Visibility
{
    public abstract class MvxBaseVisibilityValueConverter : MvxValueConverter
    {
        /// <summary>Maps the result to the platform's visibility value; a platform sets it (default: the MvxVisibility itself).</summary>
        public static Func<MvxVisibility, object> ToNative { get; set; } = v => v;

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => ToNative(Convert(value, parameter, culture));

        protected abstract MvxVisibility Convert(object value, object parameter, CultureInfo culture);
    }

    public abstract class MvxBaseVisibilityValueConverter<T> : MvxBaseVisibilityValueConverter
    {
        protected sealed override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
            => Convert(value is T t ? t : default, parameter, culture);

        protected abstract MvxVisibility Convert(T value, object parameter, CultureInfo culture);
    }
}

namespace MvvmCross.Binding.Extensions
{
    public static class MvxEnumerableExtensions
    {
        public static int Count(this IEnumerable enumerable)
        {
            if (enumerable is ICollection collection) return collection.Count;
            var count = 0;
            var enumerator = enumerable.GetEnumerator();
            while (enumerator.MoveNext()) count++;
            return count;
        }
    }
}
