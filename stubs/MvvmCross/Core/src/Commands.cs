// Stand-in for MvvmCross (not served by NuGet here): MvxCommand, MvxAsyncCommand and their interfaces.
using System.Windows.Input;
using MvvmCross.Logging;

namespace MvvmCross.Commands
{
    public interface IMvxCommand : ICommand
    {
        void Execute();
        bool CanExecute();
        void RaiseCanExecuteChanged();
    }

    public interface IMvxCommand<T> : IMvxCommand
    {
        void Execute(T parameter);
        bool CanExecute(T parameter);
    }

    public interface IMvxAsyncCommand : IMvxCommand
    {
        Task ExecuteAsync(object parameter = null);
    }

    public interface IMvxAsyncCommand<T> : IMvxCommand<T>
    {
        Task ExecuteAsync(T parameter);
    }

    public abstract class MvxCommandBase
    {
        public event EventHandler CanExecuteChanged;

        public void RaiseCanExecuteChanged()
            => MvvmCross.Base.MvxMainThreadAsyncDispatcher.Current.ExecuteOnMainThreadAsync(() => CanExecuteChanged?.Invoke(this, EventArgs.Empty));

        /// <summary>A number of another numeric type is converted (a binding's CommandParameter=1 is a long); any other type (or null) becomes default(T).</summary>
        protected static T Cast<T>(object parameter) => parameter is T t ? t
            : parameter != null && parameter.GetType().IsPrimitive && typeof(T).IsPrimitive ? (T)Convert.ChangeType(parameter, typeof(T), System.Globalization.CultureInfo.InvariantCulture) : default;
    }

    public class MvxCommand : MvxCommandBase, IMvxCommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public MvxCommand(Action execute, Func<bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute() => _canExecute == null || _canExecute();
        public bool CanExecute(object parameter) => CanExecute();

        public void Execute()
        {
            if (CanExecute()) _execute();
        }

        public void Execute(object parameter) => Execute();
    }

    public class MvxCommand<T> : MvxCommandBase, IMvxCommand<T>
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public MvxCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute(T parameter) => _canExecute == null || _canExecute(parameter);
        public bool CanExecute(object parameter) => CanExecute(Cast<T>(parameter));
        public bool CanExecute() => CanExecute(default(T));

        public void Execute(T parameter)
        {
            if (CanExecute(parameter)) _execute(parameter);
        }

        public void Execute(object parameter) => Execute(Cast<T>(parameter));
        public void Execute() => Execute(default(T));
    }

    /// <summary>
    /// Shared async command logic: unless concurrent executions are allowed, CanExecute is false while a run is
    /// in progress and Execute/ExecuteAsync do nothing then. Execute starts the run without waiting (a fault is logged).
    /// </summary>
    public abstract class MvxAsyncCommandBase : MvxCommandBase
    {
        private readonly bool _allowConcurrentExecutions;
        private int _running;

        protected MvxAsyncCommandBase(bool allowConcurrentExecutions) => _allowConcurrentExecutions = allowConcurrentExecutions;

        public bool IsRunning => _running > 0;

        protected bool CanStart => _allowConcurrentExecutions || _running == 0;

        protected async Task Run(Func<Task> execute)
        {
            if (Interlocked.Increment(ref _running) > 1 && !_allowConcurrentExecutions)
            {
                Interlocked.Decrement(ref _running);
                return;
            }
            RaiseCanExecuteChanged();
            try
            {
                await execute();
            }
            finally
            {
                Interlocked.Decrement(ref _running);
                RaiseCanExecuteChanged();
            }
        }

        protected static void Forget(Task task)
            => task.ContinueWith(t => MvxLogHost.Error(t.Exception, "Async command failed"), TaskContinuationOptions.OnlyOnFaulted);
    }

    public class MvxAsyncCommand : MvxAsyncCommandBase, IMvxAsyncCommand
    {
        private readonly Func<Task> _execute;
        private readonly Func<bool> _canExecute;

        /// <summary>
        /// This stub has only the Func&lt;Task&gt; form, whereas MvvmCross also accepts an execute
        /// delegate that takes a CancellationToken and lets the command be cancelled.
        /// </summary>
        public MvxAsyncCommand(Func<Task> execute, Func<bool> canExecute = null, bool allowConcurrentExecutions = false)
            : base(allowConcurrentExecutions)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute() => CanStart && (_canExecute == null || _canExecute());
        public bool CanExecute(object parameter) => CanExecute();

        public Task ExecuteAsync(object parameter = null) => CanExecute() ? Run(_execute) : Task.CompletedTask;

        public void Execute() => Forget(ExecuteAsync());
        public void Execute(object parameter) => Forget(ExecuteAsync(parameter));
    }

    public class MvxAsyncCommand<T> : MvxAsyncCommandBase, IMvxAsyncCommand<T>
    {
        private readonly Func<T, Task> _execute;
        private readonly Func<T, bool> _canExecute;

        public MvxAsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null, bool allowConcurrentExecutions = false)
            : base(allowConcurrentExecutions)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute(T parameter) => CanStart && (_canExecute == null || _canExecute(parameter));
        public bool CanExecute(object parameter) => CanExecute(Cast<T>(parameter));
        public bool CanExecute() => CanExecute(default(T));

        public Task ExecuteAsync(T parameter) => CanExecute(parameter) ? Run(() => _execute(parameter)) : Task.CompletedTask;

        public void Execute(T parameter) => Forget(ExecuteAsync(parameter));
        public void Execute(object parameter) => Execute(Cast<T>(parameter));
        public void Execute() => Execute(default(T));
    }
}
