/*
 * Runs asynchronous delegates one at a time through a one-slot semaphore. The slot is released in
 * finally, so a faulted delegate does not block later ones.
 */
using System;
using System.Threading.Tasks;
using System.Threading;

namespace Selrerix.Mobile.Infrastructure
{
    public class TaskQueue
    {
        private SemaphoreSlim _semaphore;
        public TaskQueue()
        {
            // No maximum count is given, so each Release must be matched by a completed wait to
            // keep the count at one. The try/finally blocks below pair them.
            _semaphore = new SemaphoreSlim(1);
        }

        public async Task<T> Enqueue<T>(Func<Task<T>> taskGenerator)
        {
            await _semaphore.WaitAsync();
            try
            {
                return await taskGenerator();
            }
            finally
            {
                _semaphore.Release();
            }
        }

        public async Task Enqueue(Func<Task> taskGenerator)
        {
            await _semaphore.WaitAsync();
            try
            {
                await taskGenerator();
            }
            finally
            {
                _semaphore.Release();
            }
        }
    }
}
