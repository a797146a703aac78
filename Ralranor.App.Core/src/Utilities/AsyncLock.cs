using System.Threading;
using System.Threading.Tasks;

namespace Ralranor.App.Core.Utilities
{
    /// <summary>
    /// An async-compatible mutex implementation.
    /// </summary>
    /// <example>
    ///     const int numTasks = 1000;
    ///     const int iterationsPerTask = 10000;
    /// 
    ///     int criticalValue = 0;
    ///     AsyncLock mutex = new AsyncLock();
    ///     Task[] tasks = Enumerable.Range(0, numTasks).Select(_ => Task.Run(async delegate
    ///     { 
    ///         for (int i = 0; i &lt; iterationsPerTask; i++) 
    ///         { 
    ///             using (await mutex.LockAsync()) 
    ///             { 
    ///                 int newValue = criticalValue + 1; 
    ///                 await Task.Yield(); 
    ///                 criticalValue = newValue; 
    ///             } 
    ///         } 
    ///     })).ToArray();
    /// 
    ///     await Task.WhenAll(tasks); 
    ///     Trace.Assert(criticalValue == numTasks * iterationsPerTask);
    /// </example>
    public class AsyncLock
    {
        /// <summary>
        /// Initial and maximum count are both 1, so at most one caller holds the lock. The lock is
        /// not reentrant: a holder that awaits LockAsync again waits on itself.
        /// </summary>
        private readonly SemaphoreSlim _semaphore;

        /// <summary>
        /// Constructs an async-friendly mutex.
        /// </summary>
        public AsyncLock()
        {
            _semaphore = new SemaphoreSlim(1,1);
        }

        /// <summary>
        /// Asynchronously waits to enter the lock.
        /// </summary>
        /// <returns>A task that completes when the lock has been entered, the result of which should be disposed to release the lock.</returns>
        public Task<Releaser> LockAsync()
        {
            return LockAsync(CancellationToken.None);
        }

        /// <summary>
        /// Asynchronously waits to enter the lock.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token used to cancel the wait. If this is already set, then this method will attempt to enter the lock immediately (succeeding if the lock is currently available).</param>
        /// <returns>A task that completes when the lock has been entered, the result of which should be disposed to release the lock.</returns>
        public async Task<Releaser> LockAsync(CancellationToken cancellationToken)
        {
            // If the token cancels before entry, WaitAsync throws OperationCanceledException. No
            // Releaser is returned, so there is nothing to release.
            await _semaphore.WaitAsync(cancellationToken);
            return new Releaser(this);
        }

        /// <summary>
        /// A struct which releases the lock when it is disposed.
        /// </summary>
        public struct Releaser : System.IDisposable
        {
            private readonly AsyncLock _asyncLock;
            private bool _isDisposed;

            /// <summary>
            /// Only LockAsync creates a Releaser, after the semaphore has been entered.
            /// </summary>
            internal Releaser(AsyncLock asyncLock)
            {
                _asyncLock = asyncLock;
                _isDisposed = false;
            }

            /// <summary>
            /// Releases the lock.
            /// </summary>
            public void Dispose()
            {
                // Guards against a second Dispose on the same value, which would release a slot
                // this holder no longer owns.
                if (_isDisposed)
                {
                    return;
                }

                // A default Releaser has no lock, so disposing it does nothing.
                _asyncLock?._semaphore.Release();
                _isDisposed = true;
            }
        }
    }
}
