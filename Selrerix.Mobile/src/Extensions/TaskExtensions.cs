/*
 * Extension helpers for tasks that nobody awaits. Forget observes a task and swallows any
 * exception it throws. The HandleException family attaches a continuation that runs only when the
 * task faults and passes its AggregateException, the handler and throwUnhandled to
 * ProcessTaskException. The non-generic overloads fix TException to Exception, and the Async
 * variants return the continuation instead of dropping it.
 */
namespace Selrerix.Mobile.Extensions;

public static partial class TaskExtensions
{
    /// <summary>
    /// The task from ForgetAwaited is discarded; because that method catches everything, a fault
    /// never goes unobserved.
    /// </summary>
    public static void Forget(this Task task)
    {
        ForgetAwaited(task);
    }

    public static void HandleException(this Task task,
        Action<Exception>? handler = null,
        TaskScheduler? scheduler = null,
        bool throwUnhandled = false)
    {
        task.HandleException<Exception>(handler, scheduler, throwUnhandled);
    }
    public static Task HandleExceptionAsync(this Task task,Action<Exception>? handler = null,TaskScheduler? scheduler = null,bool throwUnhandled = false)
    {
        return task.HandleExceptionAsync<Exception>(handler, scheduler, throwUnhandled);
    }


    /// <summary>
    /// The scheduler defaults to TaskScheduler.Current, which is TaskScheduler.Default when no task
    /// is running.
    /// </summary>
    public static void HandleException<TException>(
        this Task task, Action<TException>? handler = null, TaskScheduler? scheduler = null,
        bool throwUnhandled = false)
        where TException : Exception
    {
        task.ContinueWith(t =>
            {
                if (task.IsFaulted)
                {
                    ProcessTaskException(task.Exception, handler, throwUnhandled);
                }
            },
            CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, scheduler ?? TaskScheduler.Current);
    }

    public static Task HandleExceptionAsync<TException>(this Task task, Action<TException>? handler = null, TaskScheduler? scheduler = null, bool throwUnhandled = false) where TException : Exception
    {
        return task.ContinueWith(t =>
            {
                if (task.IsFaulted)
                {
                    ProcessTaskException(task.Exception, handler, throwUnhandled);
                }
            },
            CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, scheduler ?? TaskScheduler.Current);
    }

    private static async Task ForgetAwaited(Task task)
    {
        try
        {
            // ConfigureAwait(false) avoids resuming on a captured context only to discard the
            // result.
            await task.ConfigureAwait(false);
        }
        // ReSharper disable once EmptyGeneralCatchClause
        catch
        {
            // Nothing to do here
        }
    }
}
