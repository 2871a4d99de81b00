/*
 * Cancellable timer built on CancellationTokenSource. After dueTime, the constructor loops and
 * starts the callback on the thread pool every period. The loop ends when cancellation is
 * requested or, with oneTimeAction, after one run. The static helpers wrap an Action so that each
 * run is dispatched to the main thread through the MvvmCross dispatcher. Cancelling before dueTime
 * skips every run.
 */
using MvvmCross;
using MvvmCross.Base;

namespace Selrerix.Mobile.Infrastructure;

public sealed class Timer : CancellationTokenSource
{
    private static IMvxMainThreadAsyncDispatcher Dispatcher => 
        Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>();
    
    /// <summary>
    /// The period of 0 does not matter, because oneTimeAction ends the loop after one run; a
    /// timeout of 500 gives one run about 500 ms later.
    /// </summary>
    public static Timer SheduleAction(Action action, int timeout)
    {
        return new Timer(_ => Dispatcher.ExecuteOnMainThreadAsync(action, true),
            null, TimeSpan.FromMilliseconds(timeout), TimeSpan.FromMilliseconds(0), true);
    }
    
    public static Timer Repeat(Action action, int dueTime, int period)
    {
        return new Timer(_ => Dispatcher.ExecuteOnMainThreadAsync(action, true),
            null, TimeSpan.FromMilliseconds(dueTime), TimeSpan.FromMilliseconds(period));
    }

    public delegate void TimerCallback(object? state);

    public Timer(TimerCallback callback, object? state, TimeSpan dueTime, TimeSpan period, bool oneTimeAction = false)
    {
        Task.Delay(dueTime, Token).ContinueWith(async (t, s) =>
            {
                var tuple = (Tuple<TimerCallback, object?>) s!;

                while (true)
                {
                    if (IsCancellationRequested)
                        break;

                    Task.Run(() => tuple.Item1(tuple.Item2));

                    if (oneTimeAction)
                        break;

                    // This delay ignores the token, so a cancellation is seen only after the
                    // current period ends.
                    await Task.Delay(period);
                }
            },
            Tuple.Create(callback, state),
            CancellationToken.None,
            TaskContinuationOptions.NotOnFaulted | TaskContinuationOptions.NotOnCanceled | TaskContinuationOptions.ExecuteSynchronously,
            TaskScheduler.Default);
    }

    public new void Dispose()
    {
        Cancel();
    }
}
