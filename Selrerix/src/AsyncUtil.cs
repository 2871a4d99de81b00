using System;
using System.Threading;
using System.Threading.Tasks;

namespace Selrerix
{
    /// <summary>
    /// Useful syncronization wrappers around async code
    /// </summary>
    public static class AsyncUtil
    {
        /// <summary>
        /// Calling async method synchrounously
        /// </summary>
        /// <param name="task">Task to execute</param>
        public static void Sync(Func<Task> task)
        {
            // The delegate runs on the default thread pool scheduler, so its awaits do not resume
            // on the caller's synchronization context; blocking on it here cannot deadlock that
            // way. Unwrap turns the outer task of a task into the inner one.
            _taskFactory.StartNew(task)
                        .Unwrap()
                        .GetAwaiter()
                        .GetResult();
        }

        /// <summary>
        /// Calling async method synchrounously
        /// </summary>
        /// <typeparam name="T">Return type</typeparam>
        /// <param name="task">Task to execute</param>
        /// <returns>Value returned by the task</returns>
        public static T Sync<T>(Func<Task<T>> task)
        {
            // GetAwaiter().GetResult() rethrows the original exception rather than wrapping it in
            // an AggregateException.
            return _taskFactory.StartNew(task)
                               .Unwrap()
                               .GetAwaiter()
                               .GetResult();
        }

        /// <summary>
        /// Explicit TaskScheduler.Default so StartNew ignores TaskScheduler.Current of the calling
        /// task.
        /// </summary>
        static readonly TaskFactory _taskFactory = new(CancellationToken.None,
                                                       TaskCreationOptions.None,
                                                       TaskContinuationOptions.None,
                                                       TaskScheduler.Default);
    }
}
