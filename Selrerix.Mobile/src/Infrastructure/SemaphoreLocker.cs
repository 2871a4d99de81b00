/*
 * Serialises asynchronous work. Each LockAsync call waits on a one-slot semaphore, runs the
 * delegate, and releases the slot in finally even when the delegate throws. Calls are not
 * reentrant: awaiting LockAsync on the same instance from inside a worker waits forever.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Selrerix.Mobile.Infrastructure
{
    public class SemaphoreLocker
    {
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);

        public async Task LockAsync(Func<Task> worker)
        {
            await _semaphore.WaitAsync();
            try
            {
                await worker();
            }
            finally
            {
                _semaphore.Release();
            }
        }

        public async Task<T> LockAsync<T>(Func<Task<T>> worker)
        {
            await _semaphore.WaitAsync();
            try
            {
                return await worker();
            }
            finally
            {
                _semaphore.Release();
            }
        }
    }
}
